/*
 * Renders an admin page that lists dishes (MonAn) fetched once from the API's MonAn endpoint, with
 * text search, a status filter, four stat cards and six-per-page pagination. OnInitializedAsync
 * loads the list into allProducts and then runs FilterProducts, the central recompute step: it
 * derives filteredProducts and the counters from allProducts, resets to page 1, and lets
 * UpdatePagination cut the current page into paginatedProducts. BuildRenderTree and its helper
 * methods only read these fields. The search box, the status select and the page buttons feed back
 * into FilterProducts or ChangePage, while the add, view and edit buttons navigate or show an
 * alert.
 */
using API.Models;
using Admin.Components.Layout;
using Admin.Service.IService;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Admin.Components.Pages.QuanLySanPham
{
    [Layout(typeof(MainLayout))]
    [Route("/quanlysanpham")]
    public class QuanLySanPham : ComponentBase
    {
        [Inject]
        private NavigationManager nav { get; set; }
        [Inject]
        private IApiService apiService { get; set; }
        [Inject]
        private IJSRuntime JSRuntime { get; set; }

        /// <summary>
        /// Full list from the last load. Every filter pass starts from it and the counters count
        /// over it, so search and status filter never change the stat cards.
        /// </summary>
        private List<MonAn> allProducts = new();
        /// <summary>
        /// Result of search plus status filter, kept in load order; its count decides totalPages.
        /// </summary>
        private List<MonAn> filteredProducts = new();
        /// <summary>
        /// Slice of filteredProducts for currentPage, and the only list the product grid renders.
        /// </summary>
        private List<MonAn> paginatedProducts = new();
        private string searchTerm = "";
        private string _statusFilter = "";
        /// <summary>
        /// One-based; FilterProducts resets it to 1 and ChangePage keeps it within 1..totalPages.
        /// </summary>
        private int currentPage = 1;
        private int itemsPerPage = 6;
        /// <summary>
        /// Ceiling of the filtered count over itemsPerPage; it is 0 when nothing matches, and the
        /// pager renders only when it is above 1.
        /// </summary>
        private int totalPages = 1;

        // Stats counters
        private int activeCount = 0;
        private int inactiveCount = 0;
        private int expiredCount = 0;

        /// <summary>
        /// The select's onchange binder assigns this property, so the setter is what triggers a
        /// re-filter; assigning the same value again skips the recompute.
        /// </summary>
        private string statusFilter
        {
            get => _statusFilter;
            set
            {
                if (_statusFilter != value)
                {
                    _statusFilter = value;
                    FilterProducts();
                }
            }
        }

        /// <summary>
        /// The sequence numbers are fixed literals that the diffing relies on; each helper runs
        /// inside its own region so it can restart numbering at 0 without clashing with this
        /// method's numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The icon classes used throughout come from the icon stylesheet loaded here, together
            // with the page stylesheet.
            builder.AddMarkupContent(0, "<link href=\"https://cdnjs.cloudflare.com/ajax/libs/font-awesome/6.0.0/css/all.min.css\" rel=\"stylesheet\">\r\n<link href=\"css/QuanLySanPham.css\" rel=\"stylesheet\">\r\n");
            builder.OpenComponent<PageTitle>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(title => title.AddContent(3, "Quản lý sản phẩm")));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n");

            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "container");
            builder.AddMarkupContent(7, "<div class=\"header\"><h1><i class=\"fas fa-utensils\"></i> Quản lý Sản phẩm</h1>\r\n        <p>Hệ thống quản lý món ăn và chi tiết sản phẩm</p></div>\r\n\r\n    ");

            builder.OpenRegion(8);
            RenderControls(builder);
            builder.CloseRegion();
            builder.AddMarkupContent(9, "\r\n\r\n    ");

            builder.OpenRegion(10);
            RenderStats(builder);
            builder.CloseRegion();
            builder.AddMarkupContent(11, "\r\n\r\n    ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "products-grid");
            // allProducts is always a list, so the branch depends on whether the current page has
            // items; before loading finishes and whenever nothing matches, the empty-state block
            // shows instead.
            if (allProducts != null && paginatedProducts.Any())
            {
                foreach (var product in paginatedProducts)
                {
                    // One region per card lets every card reuse sequence number 14 while its inner
                    // frames restart from 0.
                    builder.OpenRegion(14);
                    RenderProductCard(builder, product);
                    builder.CloseRegion();
                }
            }
            else
            {
                builder.AddMarkupContent(15, "<div class=\"no-products\"><i class=\"fas fa-search\"></i>\r\n                <h3>Không tìm thấy sản phẩm</h3>\r\n                <p>Vui lòng thử lại với từ khóa khác hoặc điều chỉnh bộ lọc</p></div>");
            }
            builder.CloseElement();

            if (totalPages > 1)
            {
                builder.OpenRegion(16);
                RenderPagination(builder);
                builder.CloseRegion();
            }
            builder.CloseElement();
        }

        private void RenderControls(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "controls");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "search-box");
            builder.OpenElement(4, "input");
            builder.AddAttribute(5, "type", "text");
            // Search runs on every keystroke through OnSearchChanged. The onchange binder below
            // also writes searchTerm when the field commits, and SetUpdatesAttributeName marks
            // that binder as owning the value attribute so the DOM value stays in sync.
            builder.AddAttribute(6, "oninput", EventCallback.Factory.Create<ChangeEventArgs>(this, OnSearchChanged));
            builder.AddAttribute(7, "placeholder", "Tìm kiếm sản phẩm...");
            builder.AddAttribute(8, "value", BindConverter.FormatValue(searchTerm));
            builder.AddAttribute(9, "onchange", EventCallback.Factory.CreateBinder(this, value => searchTerm = value, searchTerm));
            builder.SetUpdatesAttributeName("value");
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n            <i class=\"fas fa-search\"></i>");
            builder.CloseElement();
            builder.AddMarkupContent(11, "\r\n        ");

            builder.OpenElement(12, "div");
            builder.AddAttribute(13, "class", "filters");
            builder.OpenElement(14, "select");
            builder.AddAttribute(15, "class", "filter-select");
            // Two-way binding: the selected option's value string flows into the statusFilter
            // setter, which re-filters.
            builder.AddAttribute(16, "value", BindConverter.FormatValue(statusFilter));
            builder.AddAttribute(17, "onchange", EventCallback.Factory.CreateBinder(this, value => statusFilter = value, statusFilter));
            builder.SetUpdatesAttributeName("value");

            builder.OpenElement(18, "option");
            // The bare value attribute gives this option an empty value, which FilterProducts
            // reads as no status filter; the other option values must match the strings
            // GetProductStatus returns.
            builder.AddAttribute(19, "value");
            builder.AddContent(20, "Tất cả trạng thái");
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n                ");
            builder.OpenElement(22, "option");
            builder.AddAttribute(23, "value", "active");
            builder.AddContent(24, "Đang hoạt động");
            builder.CloseElement();
            builder.AddMarkupContent(25, "\r\n                ");
            builder.OpenElement(26, "option");
            builder.AddAttribute(27, "value", "inactive");
            builder.AddContent(28, "Không hoạt động");
            builder.CloseElement();
            builder.AddMarkupContent(29, "\r\n                ");
            builder.OpenElement(30, "option");
            builder.AddAttribute(31, "value", "expired");
            builder.AddContent(32, "Hết hạn");
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(33, "\r\n        ");

            builder.OpenElement(34, "button");
            builder.AddAttribute(35, "class", "add-btn");
            builder.AddAttribute(36, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, AddProduct));
            builder.AddMarkupContent(37, "<i class=\"fas fa-plus\"></i> Thêm sản phẩm\r\n        ");
            builder.CloseElement();

            builder.CloseElement();
        }

        private void RenderStats(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "stats");

            builder.OpenRegion(2);
            // Total counts allProducts and the other three cards use counters computed over
            // allProducts, so none of the four reflect the current search or filter.
            RenderStatCard(builder, "stat-card total", "fas fa-boxes", allProducts.Count, "Tổng sản phẩm");
            builder.CloseRegion();
            builder.AddMarkupContent(3, "\r\n        ");

            builder.OpenRegion(4);
            RenderStatCard(builder, "stat-card active", "fas fa-check-circle", activeCount, "Đang hoạt động");
            builder.CloseRegion();
            builder.AddMarkupContent(5, "\r\n        ");

            builder.OpenRegion(6);
            RenderStatCard(builder, "stat-card inactive", "fas fa-times-circle", inactiveCount, "Không hoạt động");
            builder.CloseRegion();
            builder.AddMarkupContent(7, "\r\n        ");

            builder.OpenRegion(8);
            RenderStatCard(builder, "stat-card expired", "fas fa-exclamation-triangle", expiredCount, "Hết hạn");
            builder.CloseRegion();

            builder.CloseElement();
        }

        /// <summary>
        /// The icon string is spliced into raw markup as a class list, whereas count and label go
        /// through AddContent and render as text.
        /// </summary>
        private static void RenderStatCard(RenderTreeBuilder builder, string cssClass, string icon, int count, string label)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", cssClass);
            builder.AddMarkupContent(2, "<i class=\"" + icon + "\"></i>\r\n            ");
            builder.OpenElement(3, "h3");
            builder.AddContent(4, count);
            builder.CloseElement();
            builder.AddMarkupContent(5, "\r\n            ");
            builder.OpenElement(6, "p");
            builder.AddContent(7, label);
            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderProductCard(RenderTreeBuilder builder, MonAn product)
        {
            // Status is recomputed on each render from TrangThai and the current time, and it
            // picks the badge class status-active, status-inactive or status-expired.
            var status = GetProductStatus(product);
            // Only the first detail row feeds the quantity and brand lines; a null or empty
            // ChiTietMonAns shows SL: 0 and the no-brand text.
            var detail = product.ChiTietMonAns?.FirstOrDefault();

            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "product-card");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "product-image");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "product-status status-" + status);
            builder.AddContent(6, GetStatusText(status));
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(7, "\r\n                    ");

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "product-info");
            builder.OpenElement(10, "h3");
            builder.AddAttribute(11, "class", "product-title");
            builder.AddContent(12, product.Ten);
            builder.CloseElement();
            builder.AddMarkupContent(13, "\r\n                        ");

            builder.OpenElement(14, "div");
            builder.AddAttribute(15, "class", "product-details");

            builder.OpenElement(16, "div");
            builder.AddAttribute(17, "class", "detail-item");
            builder.AddMarkupContent(18, "<i class=\"fas fa-tag\"></i>\r\n                                ");
            builder.OpenElement(19, "span");
            builder.AddContent(20, product.Id);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(21, "\r\n                            ");

            builder.OpenElement(22, "div");
            builder.AddAttribute(23, "class", "detail-item");
            builder.AddMarkupContent(24, "<i class=\"fas fa-calendar\"></i>\r\n                                ");
            builder.OpenElement(25, "span");
            // A missing expiry date prints the fallback text; a present one is shown as day, month
            // and four-digit year.
            builder.AddContent(26, product.HanSuDung?.ToString("dd/MM/yyyy") ?? "Không có");
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(27, "\r\n                            ");

            builder.OpenElement(28, "div");
            builder.AddAttribute(29, "class", "detail-item");
            builder.AddMarkupContent(30, "<i class=\"fas fa-boxes\"></i>\r\n                                ");
            builder.OpenElement(31, "span");
            builder.AddContent(32, "SL: ");
            builder.AddContent(33, detail?.Soluong ?? 0);
            builder.CloseElement();
            builder.CloseElement();
            builder.AddMarkupContent(34, "\r\n                            ");

            builder.OpenElement(35, "div");
            builder.AddAttribute(36, "class", "detail-item");
            builder.AddMarkupContent(37, "<i class=\"fas fa-star\"></i>\r\n                                ");
            builder.OpenElement(38, "span");
            builder.AddContent(39, detail?.ThuongHieu?.Ten ?? "Chưa có");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.AddMarkupContent(40, "\r\n                        ");

            builder.OpenElement(41, "p");
            builder.AddAttribute(42, "class", "product-description");
            builder.AddContent(43, product.Mota ?? "Không có mô tả");
            builder.CloseElement();
            builder.AddMarkupContent(44, "\r\n                        ");

            builder.OpenElement(45, "div");
            builder.AddAttribute(46, "class", "product-actions");
            builder.OpenElement(47, "button");
            builder.AddAttribute(48, "class", "action-btn btn-view");
            // Each lambda captures this card's product, so each button passes its own Id.
            builder.AddAttribute(49, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ViewProduct(product.Id)));
            builder.AddMarkupContent(50, "<i class=\"fas fa-eye\"></i> Xem\r\n                            ");
            builder.CloseElement();
            builder.AddMarkupContent(51, "\r\n                            ");
            builder.OpenElement(52, "button");
            builder.AddAttribute(53, "class", "action-btn btn-edit");
            builder.AddAttribute(54, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => EditProduct(product.Id)));
            builder.AddMarkupContent(55, "<i class=\"fas fa-edit\"></i> Sửa\r\n                            ");
            builder.CloseElement();
            builder.CloseElement();

            builder.CloseElement();
            builder.CloseElement();
        }

        private void RenderPagination(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "pagination");

            builder.OpenElement(2, "button");
            // Previous and next compute their target from currentPage at click time. ChangePage
            // drops anything outside 1..totalPages, and the disabled flags cover the same edges in
            // the browser, where Blazor omits disabled when it is false.
            builder.AddAttribute(3, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage - 1)));
            builder.AddAttribute(4, "disabled", currentPage == 1);
            builder.AddMarkupContent(5, "<i class=\"fas fa-chevron-left\"></i>");
            builder.CloseElement();

            for (var pageNumber = 1; pageNumber <= totalPages; pageNumber++)
            {
                // The copy is needed because a C# for variable is shared across iterations;
                // without it every button's lambda would see totalPages + 1 after the loop, and
                // ChangePage would ignore that value.
                var page = pageNumber;
                builder.OpenElement(6, "button");
                builder.AddAttribute(7, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(page)));
                builder.AddAttribute(8, "class", page == currentPage ? "active" : "");
                builder.AddContent(9, page);
                builder.CloseElement();
            }

            builder.OpenElement(10, "button");
            builder.AddAttribute(11, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => ChangePage(currentPage + 1)));
            builder.AddAttribute(12, "disabled", currentPage == totalPages);
            builder.AddMarkupContent(13, "<i class=\"fas fa-chevron-right\"></i>");
            builder.CloseElement();

            builder.CloseElement();
        }

        /// <summary>
        /// The first render happens while LoadProducts is awaited, so it shows the empty state and
        /// zero counters; FilterProducts then fills the lists and counters from the loaded data.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            await LoadProducts();
            FilterProducts();
        }

        private async Task LoadProducts()
        {
            var response = await apiService.GetAsync<List<MonAn>>("MonAn");
            // A null response becomes an empty list, so filtering and counting do not have to
            // handle null.
            allProducts = response ?? new List<MonAn>();
        }

        private void FilterProducts()
        {
            // AsQueryable over an in-memory list still runs the lambdas as LINQ to Objects, so
            // GetProductStatus and the StringComparison overload of Contains work inside Where.
            var filtered = allProducts.AsQueryable();

            if (!string.IsNullOrEmpty(searchTerm))
            {
                // Case-insensitive substring match on name, Id or description; a null description
                // only makes that part false. Example: the term abc matches an Id ABC01.
                filtered = filtered.Where(p =>
                    p.Ten.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                    p.Id.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ||
                    (p.Mota != null && p.Mota.Contains(searchTerm, StringComparison.OrdinalIgnoreCase)));
            }

            if (!string.IsNullOrEmpty(statusFilter))
            {
                // Applied after the search, so both narrow the result; the value must be one of
                // GetProductStatus's three strings.
                filtered = filtered.Where(p => GetProductStatus(p) == statusFilter);
            }

            filteredProducts = filtered.ToList();

            // Update stats
            activeCount = allProducts.Count(p => GetProductStatus(p) == "active");
            inactiveCount = allProducts.Count(p => GetProductStatus(p) == "inactive");
            expiredCount = allProducts.Count(p => GetProductStatus(p) == "expired");

            // Any change of search or filter returns to page 1, so the current page cannot point
            // past the new, possibly shorter result.
            currentPage = 1;
            UpdatePagination();
            StateHasChanged();
        }

        private void UpdatePagination()
        {
            // Example: 13 matches with itemsPerPage 6 give ceiling(2.17) = 3 pages, and page 3
            // skips 12 items and takes the one that remains. Zero matches give 0 pages and an
            // empty slice.
            totalPages = (int)Math.Ceiling((double)filteredProducts.Count / itemsPerPage);
            var startIndex = (currentPage - 1) * itemsPerPage;
            paginatedProducts = filteredProducts.Skip(startIndex).Take(itemsPerPage).ToList();
        }

        private async Task OnSearchChanged(ChangeEventArgs e)
        {
            // A null event value counts as an empty term, which clears the search.
            searchTerm = e.Value?.ToString() ?? "";
            FilterProducts();
            StateHasChanged();
        }

        private void OnFilterChanged()
        {
            FilterProducts();
            StateHasChanged();
        }

        private void ChangePage(int page)
        {
            // Out-of-range requests, such as previous on page 1 or next on the last page, leave
            // the page as it is. Unlike FilterProducts, this keeps the filtered list and only
            // re-slices it.
            if (page < 1 || page > totalPages) return;
            currentPage = page;
            UpdatePagination();
            StateHasChanged();
        }

        private string GetProductStatus(MonAn product)
        {
            // Inactive takes precedence: a product with TrangThai false is inactive even if its
            // expiry has passed.
            if (!product.TrangThai)
                return "inactive";

            // Expiry is compared with local DateTime.Now including the time of day, so a product
            // counts as expired once that moment has passed; a product with no date is never
            // expired.
            if (product.HanSuDung.HasValue && product.HanSuDung.Value < DateTime.Now)
                return "expired";

            return "active";
        }

        private string GetStatusText(string status)
        {
            // Maps the three status keys to badge labels; any other string gets the unknown label.
            return status switch
            {
                "active" => "Đang bán",
                "inactive" => "Ngừng bán",
                "expired" => "Hết hạn",
                _ => "Không xác định"
            };
        }

        private string FormatCurrency(float amount)
        {
            // N0 formats with group separators and no decimals in the current culture before the
            // suffix is appended; for example, 25000 becomes 25,000đ under an en-US culture.
            return amount.ToString("N0") + "đ";
        }

        private async Task AddProduct()
        {
            nav.NavigateTo("/them-mon-an");
        }

        private async Task ViewProduct(string id)
        {
            // Opens the detail route for the given Id, which is inserted into the path as it is.
            nav.NavigateTo($"/mon-an/{id}");
        }

        private async Task EditProduct(string id)
        {
            // Shows a browser alert through JS interop naming the product Id; nothing is navigated
            // or changed here.
            await JSRuntime.InvokeVoidAsync("alert", $"Chức năng chỉnh sửa sản phẩm {id} sẽ được triển khai");
        }
    }
}
