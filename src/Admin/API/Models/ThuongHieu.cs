/*
 * Guid-keyed record whose Ten fills the "Thương hiệu" select and the detail table column.
 */
namespace API.Models
{
    public class ThuongHieu
    {
        public Guid Id { get; set; }
        public string Ten { get; set; }
        public string Mota { get; set; }
    }
}
