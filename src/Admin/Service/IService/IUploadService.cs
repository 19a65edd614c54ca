/*
 * Contract for uploading a file chosen in the browser, returning a string result.
 */
using Microsoft.AspNetCore.Components.Forms;

namespace Admin.Service.IService
{
    public interface IUploadService
    {
        Task<string> UploadAsync(IBrowserFile file);
    }
}
