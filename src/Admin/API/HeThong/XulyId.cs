namespace API.HeThong
{
    public class XulyId
    {
        // Mã kế tiếp sau các mã đã có cùng tiền tố: "MA001", "MA002"…
        public string TaoIdMoi(string tienTo, IEnumerable<string> idDaCo)
        {
            var soLonNhat = idDaCo
                .Where(id => id != null && id.StartsWith(tienTo))
                .Select(id => int.TryParse(id.Substring(tienTo.Length), out var so) ? so : 0)
                .DefaultIfEmpty(0)
                .Max();
            return tienTo + (soLonNhat + 1).ToString("D3");
        }
    }
}
