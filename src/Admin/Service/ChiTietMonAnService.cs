/*
 * Fetches every ChiTietMonAn from the ChiTietMonAn endpoint through IApiService and returns the
 * deserialized list; request failures come back as exceptions.
 */
using Admin.Service.IService;
using API.Models;

namespace Admin.Service
{
    public class ChiTietMonAnService : IChiTietMonAnService
    {
        private readonly IApiService _apiService;

        public ChiTietMonAnService(IApiService apiService)
        {
            _apiService = apiService;
        }

        public Task<List<ChiTietMonAn>> GetAll()
        {
            return _apiService.GetAsync<List<ChiTietMonAn>>("ChiTietMonAn");
        }
    }
}
