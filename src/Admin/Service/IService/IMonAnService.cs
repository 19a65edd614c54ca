/*
 * One asynchronous method that yields a MonAn id as a string.
 */
namespace Admin.Service.IService
{
    public interface IMonAnService
    {
        Task<string> GetIdMonAn();
    }
}
