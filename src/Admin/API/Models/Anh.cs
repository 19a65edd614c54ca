/*
 * Holds one image's path; ChiTietMonAn keeps a list of these.
 */
namespace API.Models
{
    public class Anh
    {
        public string DuongDan { get; set; }
    }
}
