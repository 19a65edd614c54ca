/*
 * Describes one priced, stocked variant of a MonAn, linked by MonAnId, with keys for category,
 * brand, supplier and packaging, and a list of images. TrangThai starts true and Anhs starts as an
 * empty list rather than null.
 */
namespace API.Models
{
    public class ChiTietMonAn
    {
        public Guid Id { get; set; }
        public string MonAnId { get; set; }
        public MonAn MonAn { get; set; }
        public decimal Gia { get; set; }
        public int Soluong { get; set; }
        public string Mota { get; set; }
        public bool TrangThai { get; set; } = true;
        public Guid TheLoaiId { get; set; }
        public TheLoai TheLoai { get; set; }
        public Guid ThuongHieuId { get; set; }
        public ThuongHieu ThuongHieu { get; set; }
        public Guid NhaCungCapId { get; set; }
        public Guid DongGoiId { get; set; }
        public List<Anh> Anhs { get; set; } = new List<Anh>();
    }
}
