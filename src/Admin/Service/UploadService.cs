/*
 * Saves image uploads from an InputFile under the web root, one new file per call, and returns the
 * file's site-relative URL. Acceptance is decided from the lower-cased extension of the file name,
 * so "Anh.PNG" passes and "trang.html" gets null.
 */
using Admin.Service.IService;
using Microsoft.AspNetCore.Components.Forms;

namespace Admin.Service
{
    public class UploadService : IUploadService
    {
        /// <summary>
        /// 10 MiB, that is 10 × 1024 × 1024 = 10,485,760 bytes, handed to OpenReadStream as the
        /// largest size it will read.
        /// </summary>
        private const long KichThuocToiDa = 10 * 1024 * 1024;
        private static readonly string[] DuoiAnh = { ".jpg", ".jpeg", ".png", ".gif", ".webp", ".bmp" };
        private readonly IWebHostEnvironment _env;

        public UploadService(IWebHostEnvironment env)
        {
            _env = env;
        }

        // Lưu ảnh vào wwwroot/uploads/ và trả về đường dẫn cho Anh.DuongDan; tệp không có đuôi ảnh thì không lưu, trả về null
        public async Task<string> UploadAsync(IBrowserFile file)
        {
            var duoi = Path.GetExtension(file.Name).ToLowerInvariant();
            if (!DuoiAnh.Contains(duoi))
            {
                return null;
            }
            // A new Guid per call keeps two uploads with the same name from overwriting each
            // other.
            var tenFile = Guid.NewGuid() + duoi;
            var thuMuc = Path.Combine(_env.WebRootPath, "uploads");
            // Creates the uploads folder on first use; later calls find it and do nothing.
            Directory.CreateDirectory(thuMuc);
            await using var stream = File.Create(Path.Combine(thuMuc, tenFile));
            await file.OpenReadStream(KichThuocToiDa).CopyToAsync(stream);
            return "/uploads/" + tenFile;
        }
    }
}
