/*
 * Row linked to a HoaDon by HoaDonId: MonAn id, count, decimal amount, flag.
 */
namespace API.Models
{
    public class HoaDonChiTiet
    {
        public Guid HoaDonId { get; set; }
        public string MonAnId { get; set; }
        public int Soluong { get; set; }
        public decimal ThanhTien { get; set; }
        public bool TrangThai { get; set; }
    }
}
