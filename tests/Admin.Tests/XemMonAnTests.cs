/*
 * Seeds a category, a brand, a dish and two detail rows through Post, renders XemMonAn for that
 * dish and checks its heading, info lines, detail table and back navigation, then renders an
 * unknown id and checks the not-found message.
 */
using Admin.Components.Pages.QuanLySanPham;
using Bunit;
using Xunit;

namespace Admin.Tests
{
    public class XemMonAnTests : SiteTest
    {
        [Fact]
        public async Task Shows_a_dish_with_its_details_and_says_when_there_is_none()
        {
            var (theLoai, thuongHieu) = (Guid.NewGuid(), Guid.NewGuid());
            await Post("TheLoai", new { id = theLoai, ten = "Món nước" });
            await Post("ThuongHieu", new { id = thuongHieu, ten = "Nhà làm" });
            // A false trangThai should show as "Ngừng bán", and the date as dd/MM/yyyy.
            await Post("MonAn", new { id = "pho", ten = "Phở", mota = "Phở bò", hanSuDung = new DateTime(2027, 1, 31), trangThai = false });
            await Post("ChiTietMonAn",
                new { id = Guid.NewGuid(), monAnId = "pho", theLoaiId = theLoai, thuongHieuId = thuongHieu, gia = 45000, soluong = 10, anhs = new[] { new { duongDan = "/uploads/pho.png" } } },
                new { id = Guid.NewGuid(), monAnId = "pho", theLoaiId = theLoai, gia = 60000, soluong = 3 });

            var cut = Render<XemMonAn>(parameters => parameters.Add(page => page.Id, "pho"));

            // The check is retried because the dish data arrives after the first render.
            cut.WaitForAssertion(() => Assert.Equal("Phở", cut.Find("h1").TextContent));
            Assert.Equal(new[] { "Mã món ăn: pho", "Hạn sử dụng: 31/01/2027", "Mô tả: Phở bò", "Trạng thái: Ngừng bán" }, cut.FindAll(".form-section p").Select(p => p.TextContent));
            var rows = cut.FindAll(".chi-tiet-table tbody tr");
            // The price is built with the current culture's N0 format, so separators match on any
            // machine.
            Assert.Equal(new[] { "", 45000m.ToString("N0") + " ₫", "10", "Món nước", "Nhà làm" }, rows[0].QuerySelectorAll("td").Select(td => td.TextContent));
            Assert.Equal("/uploads/pho.png", rows[0].QuerySelector("img").GetAttribute("src"));
            Assert.Equal(new[] { "", 60000m.ToString("N0") + " ₫", "3", "Món nước", "" }, rows[1].QuerySelectorAll("td").Select(td => td.TextContent));
            await cut.InvokeAsync(() => cut.Find(".back-btn").Click());
            Assert.EndsWith("/quanlysanpham", CurrentUri);

            var missing = Render<XemMonAn>(parameters => parameters.Add(page => page.Id, "khongco"));
            missing.WaitForAssertion(() => Assert.Equal("❌ Không tìm thấy món ăn khongco.", missing.Find(".success-message").TextContent));
        }
    }
}
