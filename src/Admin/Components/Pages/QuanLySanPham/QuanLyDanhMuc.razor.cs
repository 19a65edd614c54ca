using Admin.Components.Layout;
using Microsoft.AspNetCore.Components;

namespace Admin.Components.Pages.QuanLySanPham
{
    public class QuanLyDanhMuc : ComponentBase
    {
    }
}
