/*
 * Contract for loading the full ChiTietMonAn list from the API.
 */
using API.Models;

namespace Admin.Service.IService
{
    public interface IChiTietMonAnService
    {
        Task<List<ChiTietMonAn>> GetAll();
    }
}
