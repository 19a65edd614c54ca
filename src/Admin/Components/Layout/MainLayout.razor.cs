/*
 * Page shell that renders a fixed navigation bar of four relative links, then places the routed
 * page's content inside a main element.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace Admin.Components.Layout
{
    public class MainLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<nav class=\"menu\"><a href=\"thongke\">Thống kê</a> | <a href=\"quanlysanpham\">Quản lý sản phẩm</a> | <a href=\"them-mon-an\">Thêm món ăn</a> | <a href=\"quanlydanhmuc\">Quản lý danh mục</a></nav>\r\n");
            builder.OpenElement(1, "main");
            // Body is the fragment for the page the router matched.
            builder.AddContent(2, Body);
            builder.CloseElement();
        }
    }
}
