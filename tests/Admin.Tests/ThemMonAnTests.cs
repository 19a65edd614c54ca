/*
 * Walks the ThemMonAn page end to end over the record API. It covers the generated dish id, detail
 * rows with an uploaded image, in-row editing and deletion, and saving, then reads the stored
 * MonAn back with its joined details, category and image file. It then checks the errors for a
 * repeated dish id and for an already stored detail Guid, plus the reset button.
 */
using System.Net.Http.Json;
using System.Text.Json.Nodes;
using Admin.Components.Pages.QuanLySanPham;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Hosting;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

namespace Admin.Tests
{
    public class ThemMonAnTests : SiteTest
    {
        [Fact]
        public async Task Adds_a_dish_with_its_details_and_refuses_the_same_dish_twice()
        {
            var theLoai = Guid.NewGuid();
            await Post("TheLoai", new { id = theLoai, ten = "Món nước" });
            await Post("DongGoi", new { id = Guid.NewGuid(), ten = "Hộp giấy" });
            await Post("MonAn", new { id = "MA001", ten = "Phở" }, new { id = "MA002", ten = "Cơm" });

            var cut = Render<ThemMonAn>();

            // MA001 and MA002 exist, so the next code is MA003, as XulyId.TaoIdMoi("MA", …) gives:
            // highest suffix 2, plus 1, padded to three digits.
            cut.WaitForAssertion(() => Assert.Contains("Mã món ăn: MA003", cut.Markup));
            cut.WaitForAssertion(() => Assert.Contains("Hộp giấy", cut.Markup));
            await cut.InvokeAsync(() => cut.Find("input").Input("Bun Cha 2"));
            cut.Find("input").Change("Bun Cha 2");
            // Typing a name replaces the generated code: "Bun Cha 2" becomes "buncha2",
            // lower-cased with spaces removed.
            Assert.Contains("Mã món ăn: buncha2", cut.Markup);

            cut.FindAll("input[type=number]")[0].Change("45000");
            cut.FindAll("input[type=number]")[1].Change("10");
            cut.Find("select").Change(theLoai.ToString());
            // UploadAsync returns null for the .html name and TaiAnh adds nothing on null, so only
            // the .png gives the single preview.
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromText("<script></script>", "trang.html"));
            cut.FindComponent<InputFile>().UploadFiles(InputFileContent.CreateFromBinary(new byte[] { 1, 2, 3 }, "anh.png"));
            cut.WaitForAssertion(() => Assert.EndsWith(".png", Assert.Single(cut.FindAll(".anh-xem-truoc")).GetAttribute("src")));
            cut.FindAll("button").Single(button => button.TextContent == "+ Tạm thêm").Click();
            cut.FindAll("input[type=number]")[0].Change("30000");
            cut.FindAll("button").Single(button => button.TextContent == "+ Tạm thêm").Click();
            Assert.Equal(2, cut.FindAll(".chi-tiet-table tbody tr").Count);

            // The first Sửa puts row 0 in edit mode, so the first number input in the table is its
            // price; the second click is Lưu and leaves edit mode.
            cut.Find(".chi-tiet-table .btn-edit").Click();
            cut.Find(".chi-tiet-table input[type=number]").Change("50000");
            cut.Find(".chi-tiet-table .btn-edit").Click();
            cut.FindAll(".chi-tiet-table .btn-danger")[1].Click();
            // The remaining row shows an image cell without text, the price 50000 as N0 in the
            // current culture, quantity 10, the chosen category, no brand, and both button
            // captions run together.
            Assert.Equal(new[] { "", 50000m.ToString("N0") + " ₫", "10", "Món nước", "", "SửaXóa" },
                cut.Find(".chi-tiet-table tbody tr").QuerySelectorAll("td").Select(td => td.TextContent));

            cut.Find("button[type=submit]").Click();

            cut.WaitForAssertion(() => Assert.Contains("Đã thêm món ăn và các chi tiết thành công", cut.Markup));
            var monAn = await Api.GetFromJsonAsync<JsonObject>("MonAn/buncha2");
            Assert.Equal("Bun Cha 2", (string)monAn["ten"]);
            var chiTiet = Assert.Single(monAn["chiTietMonAns"].AsArray());
            Assert.Equal(50000m, (decimal)chiTiet["gia"]);
            Assert.Equal("buncha2", (string)chiTiet["monAnId"]);
            Assert.Equal("Món nước", (string)chiTiet["theLoai"]["ten"]);
            var anh = (string)chiTiet["anhs"][0]["duongDan"];
            // The stored path starts with "/". Once trimmed, Path.Combine appends it to the web
            // root instead of returning it as a rooted path.
            var file = Path.Combine(Services.GetRequiredService<IWebHostEnvironment>().WebRootPath, anh.TrimStart('/'));
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
            File.Delete(file);
            Assert.EndsWith("/quanlysanpham", CurrentUri);

            await cut.InvokeAsync(() => cut.Find("input").Input("Bun Cha 2"));
            cut.Find("button[type=submit]").Click();
            cut.WaitForAssertion(() => Assert.Contains("❌ Lỗi khi thêm món ăn.", cut.Markup));
            cut.FindAll("button").Single(button => button.TextContent == "🔄 Làm mới").Click();
            // Reset brings back MA003: buncha2 lacks the MA prefix, so MA001 and MA002 still set
            // the highest suffix.
            cut.WaitForAssertion(() => Assert.Contains("Mã món ăn: MA003", cut.Markup));
            Assert.Null(cut.Find("input").GetAttribute("value"));

            await cut.InvokeAsync(() => cut.FindAll("button").Single(button => button.TextContent == "+ Tạm thêm").Click());
            // Posting a ChiTietMonAn with the pending row's Guid first makes the page's own post
            // of that detail conflict.
            await Post("ChiTietMonAn", new { id = cut.FindComponent<ThemChiTietMonAn>().Instance.DanhSachChiTiet[0].Id, monAnId = "MA001" });
            cut.Find("button[type=submit]").Click();
            cut.WaitForAssertion(() => Assert.Contains("❌ Lỗi khi thêm chi tiết món ăn.", cut.Markup));
        }
    }
}
