/*
 * Guid-keyed record whose Ten fills the "Thể loại" select and the detail table column.
 */
namespace API.Models
{
    public class TheLoai
    {
        public Guid Id { get; set; }
        public string Ten { get; set; }
        public string Mota { get; set; }
    }
}
