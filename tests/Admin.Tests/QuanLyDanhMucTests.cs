/*
 * Exercises the QuanLyDanhMuc page's add modals against the record API. Two adds must each leave
 * exactly one stored record, and an empty name must be refused inside the modal with nothing
 * stored. Cancelling must close the modal, so that reopening shows a fresh "Thêm mới" title.
 */
using System.Net.Http.Json;
using Admin.Components.Pages.QuanLySanPham;
using API.Models;
using Bunit;
using Microsoft.AspNetCore.Components.Forms;
using Xunit;

namespace Admin.Tests
{
    public class QuanLyDanhMucTests : SiteTest
    {
        [Fact]
        public async Task Adds_categories_refuses_an_empty_name_and_reopens_the_modal()
        {
            var cut = Render<QuanLyDanhMuc>();

            await Add(cut, "+ Thêm thể loại", "Món nước");
            await Add(cut, "+ Thêm đóng gói", "Hộp giấy");
            Assert.Equal("Món nước", Assert.Single(await Api.GetFromJsonAsync<List<TheLoai>>("TheLoai")).Ten);
            Assert.Equal("Hộp giấy", Assert.Single(await Api.GetFromJsonAsync<List<DongGoi>>("DongGoi")).Ten);

            await Open(cut, "+ Thêm đóng gói");
            cut.Find(".modal-box .btn-primary").Click();
            Assert.Equal("❌ Lỗi khi thêm DongGoi", cut.Find(".modal-box .success-message").TextContent);
            Assert.Single(await Api.GetFromJsonAsync<List<DongGoi>>("DongGoi"));
            cut.Find(".modal-box .btn-secondary").Click();
            Assert.Empty(cut.FindAll(".modal-box"));
            await Open(cut, "+ Thêm đóng gói");
            Assert.Equal("Thêm mới DongGoi", cut.Find(".modal-box h4").TextContent);
        }

        private static Task Open(IRenderedComponent<QuanLyDanhMuc> cut, string nut)
        {
            // Single needs exactly one button with that exact text. The click goes through
            // InvokeAsync so the page's handler runs on the renderer's dispatcher.
            return cut.InvokeAsync(() => cut.FindAll("button").Single(button => button.TextContent == nut).Click());
        }

        private static async Task Add(IRenderedComponent<QuanLyDanhMuc> cut, string nut, string ten)
        {
            await Open(cut, nut);
            cut.FindComponent<InputText>().Find("input").Change(ten);
            cut.Find(".modal-box .btn-primary").Click();
            // Saving waits on an HTTP round trip, so the helper polls until the modal is gone
            // instead of checking once.
            cut.WaitForAssertion(() => Assert.Empty(cut.FindAll(".modal-box")));
        }
    }
}
