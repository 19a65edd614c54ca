/*
 * Renders a category management page with one add button per entry of a fixed category map.
 * Clicking a button stores that category key and raises an open counter. Once the counter is above
 * zero, the page renders a ThemDanhMuc component with that key, using the counter as its render
 * key.
 */
using Admin.Components.Layout;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace Admin.Components.Pages.QuanLySanPham
{
    [Layout(typeof(MainLayout))]
    [Route("/quanlydanhmuc")]
    public class QuanLyDanhMuc : ComponentBase
    {
        /// <summary>
        /// Keys go to ThemDanhMuc as modalType, and values become the button captions after a "+ "
        /// prefix.
        /// </summary>
        private readonly Dictionary<string, string> loaiDanhMucs = new()
        {
            ["TheLoai"] = "Thêm thể loại",
            ["ThuongHieu"] = "Thêm thương hiệu",
            ["NhaCungCap"] = "Thêm nhà cung cấp",
            ["DongGoi"] = "Thêm đóng gói"
        };
        private string modalType = "";
        /// <summary>
        /// Zero means no button has been clicked yet, so ThemDanhMuc is not rendered.
        /// </summary>
        private int lanMo = 0;

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<link href=\"css/ThemMonAn.css\" rel=\"stylesheet\">\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "container");
            builder.AddMarkupContent(3, "<div class=\"header\"><h1>🗂\uFE0F Quản lý danh mục</h1></div>\r\n");

            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "form-actions");
            foreach (var (loai, nhan) in loaiDanhMucs)
            {
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "class", "btn btn-primary");
                // Each iteration's lambda captures its own loai, so every button opens its own
                // category.
                builder.AddAttribute(8, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => MoModal(loai)));
                builder.AddContent(9, "+ " + nhan);
                builder.CloseElement();
            }
            builder.CloseElement();

            if (lanMo > 0)
            {
                builder.OpenComponent<ThemDanhMuc>(10);
                builder.SetKey(lanMo);
                // showModal is always true here, so the parent only decides whether the component
                // exists and with which key.
                builder.AddComponentParameter(11, "showModal", true);
                builder.AddComponentParameter(12, "modalType", modalType);
                builder.CloseComponent();
            }
            builder.CloseElement();
        }

        // Mỗi lần mở là một ThemDanhMuc mới (key mới), nên modal mở lại được sau khi đã đóng
        private void MoModal(string loai)
        {
            modalType = loai;
            lanMo++;
        }
    }
}
