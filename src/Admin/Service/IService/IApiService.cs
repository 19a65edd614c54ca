/*
 * JSON GET and POST calls against endpoints relative to the API base.
 */
namespace Admin.Service.IService
{
    public interface IApiService
    {
        Task<T> GetAsync<T>(string endpoint);
        Task<TResponse> PostAsync<TRequest, TResponse>(string endpoint, TRequest data);
    }
}
