/*
 * String-keyed record with Ten, Mota, optional HanSuDung, TrangThai true by default, and its
 * ChiTietMonAn list.
 */
namespace API.Models
{
    public class MonAn
    {
        public string Id { get; set; }
        public string Ten { get; set; }
        public string Mota { get; set; }
        public DateTime? HanSuDung { get; set; }
        public bool TrangThai { get; set; } = true;
        public List<ChiTietMonAn> ChiTietMonAns { get; set; }
    }
}
