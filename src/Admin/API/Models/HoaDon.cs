/*
 * Guid-keyed record holding a creation time, a status string and a double amount.
 */
namespace API.Models
{
    public class HoaDon
    {
        public Guid Id { get; set; }
        public DateTime NgayTao { get; set; }
        public string TrangThai { get; set; }
        public double TongTienSauKhiGiam { get; set; }
    }
}
