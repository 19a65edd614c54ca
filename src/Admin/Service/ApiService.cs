/*
 * Thin JSON wrapper over the injected HttpClient. GET deserializes the body into T, while POST
 * serializes the request and returns default when the status is not a success.
 */
using Admin.Service.IService;

namespace Admin.Service
{
    public class ApiService : IApiService
    {
        private readonly HttpClient _httpClient;

        public ApiService(HttpClient httpClient)
        {
            _httpClient = httpClient;
        }

        public async Task<T> GetAsync<T>(string endpoint)
        {
            // GetFromJsonAsync throws HttpRequestException on a non-success status, unlike
            // PostAsync, which returns default.
            return await _httpClient.GetFromJsonAsync<T>(endpoint);
        }

        public async Task<TResponse> PostAsync<TRequest, TResponse>(string endpoint, TRequest data)
        {
            var response = await _httpClient.PostAsJsonAsync(endpoint, data);
            if (!response.IsSuccessStatusCode)
            {
                // Callers get null or a zero value, with no status detail.
                return default;
            }
            return await response.Content.ReadFromJsonAsync<TResponse>();
        }
    }
}
