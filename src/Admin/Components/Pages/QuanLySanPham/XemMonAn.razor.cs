/*
 * Shows one MonAn that it fetches from the API using the id in the /mon-an/{id} route.
 * OnParametersSetAsync loads the item and then sets daTai. BuildRenderTree reads daTai and monAn
 * to choose one of three states: loading, not found, or the details with a table of ChiTietMonAn
 * rows. A back button returns to the product list page, and ThemChiTietMonAn.RenderAnhs draws each
 * row's images.
 */
using System.Net;
using Admin.Components.Layout;
using Admin.Service.IService;
using API.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Admin.Components.Pages.QuanLySanPham
{
    [Layout(typeof(MainLayout))]
    [Route("/mon-an/{id}")]
    public class XemMonAn : ComponentBase
    {
        /// <summary>
        /// Comes from the {id} route segment and goes into the API path unchanged.
        /// </summary>
        [Parameter] public string Id { get; set; }

        [Inject] private IApiService apiService { get; set; }
        [Inject] private NavigationManager Navigation { get; set; }

        /// <summary>
        /// Null before loading finishes and after a 404; daTai tells these two cases apart.
        /// </summary>
        private MonAn monAn;
        private bool daTai = false;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<link href=\"css/ThemMonAn.css\" rel=\"stylesheet\">\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container");

            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "header");
            builder.OpenElement(5, "button");
            builder.AddAttribute(6, "class", "back-btn");
            builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => Navigation.NavigateTo("/quanlysanpham")));
            builder.AddMarkupContent(8, "<i class=\"fas fa-arrow-left\"></i> Quay lại\r\n");
            builder.CloseElement();
            builder.OpenElement(9, "h1");
            // Shows a generic title while loading or when nothing was found.
            builder.AddContent(10, monAn?.Ten ?? "🍽\uFE0F Món ăn");
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "form-container");
            // The first render runs while OnParametersSetAsync is still awaiting, so this text
            // shows until the fetch returns.
            if (!daTai)
            {
                builder.AddMarkupContent(13, "<p>Đang tải...</p>");
            }
            else if (monAn == null)
            {
                builder.OpenElement(14, "p");
                builder.AddAttribute(15, "class", "success-message");
                builder.AddContent(16, $"❌ Không tìm thấy món ăn {Id}.");
                builder.CloseElement();
            }
            else
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "form-section");
                builder.AddMarkupContent(19, "<h3>📋 Thông tin món ăn</h3>\r\n");
                builder.OpenElement(20, "p");
                builder.AddContent(21, "Mã món ăn: " + monAn.Id);
                builder.CloseElement();
                builder.OpenElement(22, "p");
                // HanSuDung is nullable: a date prints as padded day/month/four-digit year, and
                // null prints the fallback text.
                builder.AddContent(23, "Hạn sử dụng: " + (monAn.HanSuDung?.ToString("dd/MM/yyyy") ?? "Không có"));
                builder.CloseElement();
                builder.OpenElement(24, "p");
                builder.AddContent(25, "Mô tả: " + (monAn.Mota ?? "Không có mô tả"));
                builder.CloseElement();
                builder.OpenElement(26, "p");
                builder.AddContent(27, "Trạng thái: " + (monAn.TrangThai ? "Đang bán" : "Ngừng bán"));
                builder.CloseElement();
                builder.CloseElement();

                builder.OpenElement(28, "div");
                builder.AddAttribute(29, "class", "form-section");
                builder.AddMarkupContent(30, "<h3>📦 Chi tiết món ăn</h3>\r\n");
                builder.OpenElement(31, "table");
                builder.AddAttribute(32, "class", "chi-tiet-table");
                builder.AddMarkupContent(33, "<thead><tr><th>Ảnh</th><th>Giá</th><th>Số lượng</th><th>Thể loại</th><th>Thương hiệu</th></tr></thead>");
                builder.OpenElement(34, "tbody");
                // A null detail list gives an empty table body instead of throwing.
                foreach (var ct in monAn.ChiTietMonAns ?? new List<ChiTietMonAn>())
                {
                    builder.OpenElement(35, "tr");
                    builder.OpenElement(36, "td");
                    // The region gives the frames that RenderAnhs emits their own sequence
                    // numbering, so they stay apart from this loop's numbers when rows are diffed.
                    builder.OpenRegion(37);
                    ThemChiTietMonAn.RenderAnhs(builder, ct.Anhs);
                    builder.CloseRegion();
                    builder.CloseElement();
                    builder.OpenElement(40, "td");
                    // N0 adds group separators and drops decimals in the current culture, so 25000
                    // shows as 25,000 ₫ under en-US.
                    builder.AddContent(41, ct.Gia.ToString("N0") + " ₫");
                    builder.CloseElement();
                    builder.OpenElement(42, "td");
                    builder.AddContent(43, ct.Soluong);
                    builder.CloseElement();
                    builder.OpenElement(44, "td");
                    builder.AddContent(45, ct.TheLoai?.Ten);
                    builder.CloseElement();
                    builder.OpenElement(46, "td");
                    builder.AddContent(47, ct.ThuongHieu?.Ten);
                    builder.CloseElement();
                    builder.CloseElement();
                }
                builder.CloseElement();
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// Runs each time parameters are set, which includes an Id change while the component stays
        /// mounted, so it fetches again.
        /// </summary>
        protected override async Task OnParametersSetAsync()
        {
            try
            {
                // GetAsync throws on a non-success status; only a 404 is caught below, so any
                // other failure leaves this method before daTai is set.
                monAn = await apiService.GetAsync<MonAn>($"MonAn/{Id}");
            }
            catch (HttpRequestException ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                // A 404 counts as not found rather than an error, so the page shows the not-found
                // message.
                monAn = null;
            }
            // Nothing resets this to false, so after an Id change the previous item stays visible
            // until the new one arrives.
            daTai = true;
        }
    }
}
