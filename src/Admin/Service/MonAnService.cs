/*
 * Produces the next MonAn id by loading every MonAn from the API and passing their ids to
 * XulyId.TaoIdMoi with the prefix MA. For example, existing MA001 and MA007 yield MA008.
 */
using Admin.Service.IService;
using API.HeThong;
using API.Models;

namespace Admin.Service
{
    public class MonAnService : IMonAnService
    {
        private readonly IApiService _apiService;
        private readonly XulyId _xulyId;

        public MonAnService(IApiService apiService, XulyId xulyId)
        {
            _apiService = apiService;
            _xulyId = xulyId;
        }

        public async Task<string> GetIdMonAn()
        {
            var monAns = await _apiService.GetAsync<List<MonAn>>("MonAn");
            return _xulyId.TaoIdMoi("MA", monAns.Select(x => x.Id));
        }
    }
}
