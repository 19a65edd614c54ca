/*
 * Flat product row holding image, name, quantity, price and category as plain values.
 */
namespace API.Models
{
    public class DanhSachSanPhamBanChay
    {
        public string Anh { get; set; }
        public string TenSanPham { get; set; }
        public int SoLuong { get; set; }
        public decimal GiaTien { get; set; }
        public string TheLoai { get; set; }
    }
}
