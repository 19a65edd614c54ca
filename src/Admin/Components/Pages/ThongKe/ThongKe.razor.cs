/*
 * Builds a statistics dashboard for orders and products as a server-interactive Blazor component,
 * writing its render tree by hand instead of from markup. On initialization it loads every
 * invoice, invoice line and dish-detail record once through the injected services. From these
 * lists it computes fixed figures for today, this week, this month and this year, plus their
 * change against the previous period, today's order-status shares, and a low-stock product list.
 * The filter buttons and the custom date range only recompute the best-seller table; the summary
 * cards, trend cards and legend keep their values from initialization. Both product tables are
 * paged by turning a flat list into a list of page lists, which the render code reads by page
 * index.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Admin.Service.IService;
using API.Models;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;

namespace Admin.Components.Pages.ThongKe
{
    /// <summary>
    /// Routed at /thongke and rendered interactively on the server through the nested attribute at
    /// the end of the class, which the button and select event handlers need. All data lives in
    /// memory after OnInitializedAsync, and every recalculation is plain LINQ over these in-memory
    /// lists.
    /// </summary>
    [Route("/thongke")]
    [ThongKe.InteractiveServerMode]
    public class ThongKe : ComponentBase
    {
        [Inject] private IJSRuntime JS { get; set; }
        [Inject] private NavigationManager manager { get; set; }
        [Inject] private IChiTietMonAnService ChiTietMonAnService { get; set; }
        [Inject] private IApiService apiService { get; set; }
        /// <summary>
        /// Filled once in OnInitializedAsync and never reloaded, so every statistic and filter
        /// works on the snapshot taken when the page opened.
        /// </summary>
        private List<HoaDon> hoaDons = new();
        private List<HoaDonChiTiet> hoaDonChiTiets = new();
        private List<ChiTietMonAn> chitietmonAns = new();

        /// <summary>
        /// Totals for each fixed period, filled by CalculateStatsForPeriod during initialization;
        /// they stay zero if initialization has not finished.
        /// </summary>
        private decimal TongSoTienHomNay;
        private int SoLuongSanPhamHomNay;
        private int DonThanhCongHomNay;
        private int DonHangHuyHomNay;
        private int DonTraHomNay;
        private decimal TongSoTienTuanNay;
        private int SoLuongSanPhamTuanNay;
        private int DonThanhCongTuanNay;
        private int DonHangHuyTuanNay;
        private int DonTraTuanNay;
        private decimal TongSoTienThangNay;
        private int SoLuongSanPhamThangNay;
        private int DonThanhCongThangNay;
        private int DonHangHuyThangNay;
        private int DonTraThangNay;
        private decimal TongSoTienNamNay;
        private int SoLuongSanPhamNamNay;
        private int DonThanhCongNamNay;
        private int DonHangHuyNamNay;
        private int DonTraNamNay;

        /// <summary>
        /// Signed change strings from CalculatePercentageChange; the leading "+" or "-" chooses the
        /// up/down CSS class in RenderTrendCard.
        /// </summary>
        private string PercentDoanhThuHomNay { get; set; } = "0%";
        private string PercentDonHangHomNay { get; set; } = "0%";
        private string PercentSanPhamHomNay { get; set; } = "0%";
        private string PercentDoanhThuTuanNay { get; set; } = "0%";
        private string PercentDonHangTuanNay { get; set; } = "0%";
        private string PercentSanPhamTuanNay { get; set; } = "0%";
        private string PercentDoanhThuThangNay { get; set; } = "0%";
        private string PercentDonHangThangNay { get; set; } = "0%";
        private string PercentSanPhamThangNay { get; set; } = "0%";
        private string PercentDoanhThuNamNay { get; set; } = "0%";
        private string PercentDonHangNamNay { get; set; } = "0%";
        private string PercentSanPhamNamNay { get; set; } = "0%";

        /// <summary>
        /// Share of today's invoices in each status, formatted with two decimals by
        /// CalculateOrderStatusPercentages.
        /// </summary>
        private string PercentDaHuy { get; set; } = "0.00%";
        private string PercentChoXacNhan { get; set; } = "0.00%";
        private string PercentChoGiaoHang { get; set; } = "0.00%";
        private string PercentDangVanChuyen { get; set; } = "0.00%";
        private string PercentDaGiaoHang { get; set; } = "0.00%";
        private string PercentDaThanhToan { get; set; } = "0.00%";
        private string PercentChoThanhToan { get; set; } = "0.00%";
        private string PercentHoanThanh { get; set; } = "0.00%";
        private string PercentTraHang { get; set; } = "0.00%";

        /// <summary>
        /// Best-seller rows for the range chosen by activeFilter, rebuilt by FilterData and shown
        /// through PagedProducts1.
        /// </summary>
        public List<DanhSachSanPhamBanChay> sanPhamBanChays { get; set; } = new List<DanhSachSanPhamBanChay>();

        /// <summary>
        /// Must match one of the filterOptions strings exactly, because BuildRenderTree marks the
        /// active button and FilterData's switch both compare these literal strings.
        /// </summary>
        private string activeFilter = "NGÀY";
        private List<string> filterOptions = new() { "NGÀY", "TUẦN", "THÁNG", "NĂM", "TÙY CHỈNH" };
        /// <summary>
        /// Used only while the custom filter is active; by default the range covers the last seven
        /// days up to now.
        /// </summary>
        private DateTime StartDate { get; set; } = DateTime.Now.AddDays(-7);
        private DateTime EndDate { get; set; } = DateTime.Now;

        /// <summary>
        /// Sequence numbers are fixed literals, as Blazor's diffing requires; each helper runs
        /// inside its own region so it can restart its numbering at 0 without clashing with this
        /// method's numbers.
        /// </summary>
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<link href=\"css/Thongke.css\" rel=\"stylesheet\">\r\n");
            builder.AddMarkupContent(1, "<h2>Thống kê</h2>\r\n\r\n");

            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "stats-cards");
            // Each card region gets a distinct sequence number (4 to 7), so the diff can tell the
            // four cards apart even though they share RenderSummaryCard's inner numbering.
            builder.OpenRegion(4);
            RenderSummaryCard(builder, "today", "Hôm nay", TongSoTienHomNay, SoLuongSanPhamHomNay, DonThanhCongHomNay, DonHangHuyHomNay, DonTraHomNay);
            builder.CloseRegion();
            builder.OpenRegion(5);
            RenderSummaryCard(builder, "week", "Tuần này", TongSoTienTuanNay, SoLuongSanPhamTuanNay, DonThanhCongTuanNay, DonHangHuyTuanNay, DonTraTuanNay);
            builder.CloseRegion();
            builder.OpenRegion(6);
            RenderSummaryCard(builder, "month", "Tháng này", TongSoTienThangNay, SoLuongSanPhamThangNay, DonThanhCongThangNay, DonHangHuyThangNay, DonTraThangNay);
            builder.CloseRegion();
            builder.OpenRegion(7);
            RenderSummaryCard(builder, "year", "Năm nay", TongSoTienNamNay, SoLuongSanPhamNamNay, DonThanhCongNamNay, DonHangHuyNamNay, DonTraNamNay);
            builder.CloseRegion();
            builder.CloseElement();

            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "filter-area");
            builder.AddMarkupContent(10, "<span>Bộ lọc</span>");
            builder.OpenElement(11, "div");
            builder.AddAttribute(12, "class", "filter-buttons");
            // One button per filter option; a foreach variable is fresh on each iteration, so each
            // lambda captures its own filter name.
            foreach (var filterName in filterOptions)
            {
                builder.OpenElement(13, "button");
                builder.AddAttribute(14, "class", "filter-btn " + (activeFilter == filterName ? "active" : ""));
                builder.AddAttribute(15, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => SetActiveFilter(filterName)));
                builder.AddContent(16, filterName);
                builder.CloseElement();
            }
            builder.CloseElement();
            // Date inputs and the apply button appear only while the custom filter is active.
            if (activeFilter == "TÙY CHỈNH")
            {
                builder.OpenElement(17, "div");
                builder.AddAttribute(18, "class", "custom-date-filter");
                builder.AddMarkupContent(19, "<label>Từ ngày:</label>");
                builder.OpenElement(20, "input");
                builder.AddAttribute(21, "type", "date");
                // The yyyy-MM-dd invariant format matches the value format of an HTML date input,
                // both when writing the value and when the binder parses it back.
                builder.AddAttribute(22, "value", BindConverter.FormatValue(StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                // Changing a date only updates the property; the table is recomputed when the
                // apply button runs ApplyCustomFilter.
                builder.AddAttribute(23, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => StartDate = value, StartDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.AddMarkupContent(24, "<label>Đến ngày:</label>");
                builder.OpenElement(25, "input");
                builder.AddAttribute(26, "type", "date");
                builder.AddAttribute(27, "value", BindConverter.FormatValue(EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.AddAttribute(28, "onchange", EventCallback.Factory.CreateBinder(this, (DateTime value) => EndDate = value, EndDate, "yyyy-MM-dd", CultureInfo.InvariantCulture));
                builder.SetUpdatesAttributeName("value");
                builder.CloseElement();
                builder.OpenElement(29, "button");
                builder.AddAttribute(30, "class", "filter-btn");
                builder.AddAttribute(31, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, ApplyCustomFilter));
                builder.AddContent(32, "Áp dụng");
                builder.CloseElement();
                builder.CloseElement();
            }
            builder.AddMarkupContent(33, "<button class=\"export-btn\">EXPORT TO EXCEL</button>");
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "dashboard-table-chart");
            builder.OpenRegion(36);
            // The best-seller table passes a setter lambda so the select's binder goes through the
            // PageSize1 property, which regroups the pages and resets to page one.
            RenderProductTable(builder, "Danh sách sản phẩm bán chạy ", PagedProducts1, CurrentPage1, TotalPages1, PageSizes1, PageSize1, value => PageSize1 = value, SetPage1);
            builder.CloseRegion();
            builder.OpenElement(37, "div");
            builder.AddAttribute(38, "class", "stats-right");
            builder.OpenElement(39, "div");
            builder.AddAttribute(40, "class", "chart-area");
            // The pie element is static markup; only the legend items below carry computed
            // figures, and those always describe today's invoices.
            builder.AddMarkupContent(41, "<div class=\"chart-title\">Biểu đồ trạng thái tùy chỉnh</div>\r\n\t\t\t<div class=\"fake-pie\"></div>");
            builder.OpenElement(42, "div");
            builder.AddAttribute(43, "class", "chart-legend");
            builder.OpenElement(44, "div");
            builder.AddAttribute(45, "class", "chart-legend");
            builder.OpenRegion(46);
            RenderLegendItem(builder, "#e74c3c", "Đã huỷ", PercentDaHuy);
            builder.CloseRegion();
            builder.OpenRegion(47);
            RenderLegendItem(builder, "#f1c40f", "Chờ xác nhận", PercentChoXacNhan);
            builder.CloseRegion();
            builder.OpenRegion(48);
            RenderLegendItem(builder, "#8e44ad", "Chờ giao hàng", PercentChoGiaoHang);
            builder.CloseRegion();
            builder.OpenRegion(49);
            RenderLegendItem(builder, "#3498db", "Đang vận chuyển", PercentDangVanChuyen);
            builder.CloseRegion();
            builder.OpenRegion(50);
            RenderLegendItem(builder, "#1abc9c", "Đã giao hàng", PercentDaGiaoHang);
            builder.CloseRegion();
            builder.OpenRegion(51);
            RenderLegendItem(builder, "#2ecc71", "Đã thanh toán", PercentDaThanhToan);
            builder.CloseRegion();
            builder.OpenRegion(52);
            RenderLegendItem(builder, "#95a5a6", "Chờ thanh toán", PercentChoThanhToan);
            builder.CloseRegion();
            builder.OpenRegion(53);
            RenderLegendItem(builder, "#27ae60", "Hoàn thành", PercentHoanThanh);
            builder.CloseRegion();
            builder.OpenRegion(54);
            RenderLegendItem(builder, "#16a085", "Trả hàng", PercentTraHang);
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(55, "div");
            builder.AddAttribute(56, "class", "dashboard-table-chart");
            builder.OpenRegion(57);
            // The second table pages the low-stock list built at initialization, with its own page
            // size and page state.
            RenderProductTable(builder, "Danh sách sản phẩm sắp hết hàng", PagedProducts2, CurrentPage2, TotalPages2, PageSizes2, PageSize2, value => PageSize2 = value, SetPage2);
            builder.CloseRegion();
            builder.OpenElement(58, "div");
            builder.AddAttribute(59, "class", "stats-right");
            builder.OpenRegion(60);
            // Trend cards show the current period's value next to its change against the previous
            // period, both computed once in OnInitializedAsync.
            RenderTrendCard(builder, "📊", "Doanh thu ngày", TongSoTienHomNay.ToString("N0") + " ₫", PercentDoanhThuHomNay);
            builder.CloseRegion();
            builder.OpenRegion(61);
            RenderTrendCard(builder, "📊", "Doanh thu Tuần", TongSoTienTuanNay.ToString("N0") + " ₫", PercentDoanhThuTuanNay);
            builder.CloseRegion();
            builder.OpenRegion(62);
            RenderTrendCard(builder, "📊", "Doanh thu Tháng", TongSoTienThangNay.ToString("N0") + " ₫", PercentDoanhThuThangNay);
            builder.CloseRegion();
            builder.OpenRegion(63);
            RenderTrendCard(builder, "📊", "Doanh thu năm", TongSoTienNamNay.ToString("N0") + " ₫", PercentDoanhThuNamNay);
            builder.CloseRegion();
            builder.OpenRegion(64);
            RenderTrendCard(builder, "📦", "Đơn hàng ngày", DonThanhCongHomNay.ToString(), PercentDonHangHomNay);
            builder.CloseRegion();
            builder.OpenRegion(65);
            RenderTrendCard(builder, "📦", "Đơn hàng tuần", DonThanhCongTuanNay.ToString(), PercentDonHangTuanNay);
            builder.CloseRegion();
            builder.OpenRegion(66);
            RenderTrendCard(builder, "📦", "Đơn hàng tháng", DonThanhCongThangNay.ToString(), PercentDonHangThangNay);
            builder.CloseRegion();
            builder.OpenRegion(67);
            RenderTrendCard(builder, "📦", "Đơn hàng năm", DonThanhCongNamNay.ToString(), PercentDonHangNamNay);
            builder.CloseRegion();
            builder.OpenRegion(68);
            RenderTrendCard(builder, "👟", "Sản phẩm ngày", SoLuongSanPhamHomNay.ToString(), PercentSanPhamHomNay);
            builder.CloseRegion();
            builder.OpenRegion(69);
            RenderTrendCard(builder, "👟", "Sản phẩm tuần", SoLuongSanPhamTuanNay.ToString(), PercentSanPhamTuanNay);
            builder.CloseRegion();
            builder.OpenRegion(70);
            RenderTrendCard(builder, "👟", "Sản phẩm tháng", SoLuongSanPhamThangNay.ToString(), PercentSanPhamThangNay);
            builder.CloseRegion();
            builder.OpenRegion(71);
            RenderTrendCard(builder, "👟", "Sản phẩm năm", SoLuongSanPhamNamNay.ToString(), PercentSanPhamNamNay);
            builder.CloseRegion();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one period card: revenue formatted with thousands separators and no decimals
        /// (1234567 becomes "1,234,567 ₫" in an English culture), followed by product, successful,
        /// cancelled and returned counts.
        /// </summary>
        private void RenderSummaryCard(RenderTreeBuilder builder, string cssClass, string title, decimal tongSoTien, int soLuongSanPham, int donThanhCong, int donHuy, int donTra)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "stat-card " + cssClass);
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "stat-title");
            builder.AddContent(4, title);
            builder.CloseElement();
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "stat-value");
            builder.AddContent(7, tongSoTien.ToString("N0") + " ₫");
            builder.CloseElement();
            builder.OpenElement(8, "div");
            builder.AddAttribute(9, "class", "stat-detail");
            builder.OpenElement(10, "span");
            builder.AddContent(11, "Sản phẩm " + soLuongSanPham);
            builder.CloseElement();
            builder.AddContent(12, " | ");
            builder.OpenElement(13, "span");
            builder.AddContent(14, "Đơn thành công " + donThanhCong);
            builder.CloseElement();
            builder.AddContent(15, " | ");
            builder.OpenElement(16, "span");
            builder.AddContent(17, "Đơn huỷ " + donHuy);
            builder.CloseElement();
            builder.AddContent(18, " | ");
            builder.OpenElement(19, "span");
            builder.AddContent(20, "Đơn trả " + donTra);
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Shared by both tables: pagedProducts holds the pages, currentPage indexes into them, and
        /// setPage and setPageSize call back into the matching paging members, so the same markup
        /// serves two independent paging states.
        /// </summary>
        private void RenderProductTable(RenderTreeBuilder builder, string title, List<List<DanhSachSanPhamBanChay>> pagedProducts, int currentPage, int totalPages, List<int> pageSizes, int pageSize, Action<int> setPageSize, Action<int> setPage)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "table-area");
            builder.OpenElement(2, "div");
            builder.AddAttribute(3, "class", "table-title");
            builder.AddContent(4, title);
            builder.CloseElement();
            builder.OpenElement(5, "table");
            builder.AddAttribute(6, "class", "product-table");
            builder.AddMarkupContent(7, "<thead><tr><th>Ảnh</th><th>Tên sản phẩm</th><th>Số lượng</th><th>Giá tiền</th><th>Thể loại</th></tr></thead>");
            builder.OpenElement(8, "tbody");
            // With an empty source list there are no pages, so the bounds check leaves the table
            // body empty instead of indexing page 0.
            if (pagedProducts != null && currentPage < pagedProducts.Count)
            {
                foreach (var x in pagedProducts[currentPage])
                {
                    builder.OpenElement(9, "tr");
                    builder.OpenElement(10, "td");
                    builder.OpenElement(11, "img");
                    builder.AddAttribute(12, "src", x.Anh);
                    builder.AddAttribute(13, "alt", x.TenSanPham);
                    builder.AddAttribute(14, "style", "width: 50px; height: 50px; object-fit: cover;");
                    builder.CloseElement();
                    builder.CloseElement();
                    builder.OpenElement(15, "td");
                    builder.AddContent(16, x.TenSanPham);
                    builder.CloseElement();
                    builder.OpenElement(17, "td");
                    builder.AddContent(18, x.SoLuong);
                    builder.CloseElement();
                    builder.OpenElement(19, "td");
                    builder.AddContent(20, x.GiaTien.ToString("N0") + " ₫");
                    builder.CloseElement();
                    builder.OpenElement(21, "td");
                    builder.AddContent(22, x.TheLoai);
                    builder.CloseElement();
                    builder.CloseElement();
                }
            }
            builder.CloseElement();
            builder.CloseElement();

            builder.OpenElement(23, "div");
            builder.AddAttribute(24, "class", "table-pagination");
            builder.OpenElement(25, "span");
            builder.AddContent(26, " Xem ");
            builder.OpenElement(27, "select");
            // The binder parses the chosen option as an int and hands it to setPageSize;
            // SetUpdatesAttributeName tells the renderer that the browser changes this value
            // attribute itself.
            builder.AddAttribute(28, "value", BindConverter.FormatValue(pageSize));
            builder.AddAttribute(29, "onchange", EventCallback.Factory.CreateBinder(this, setPageSize, pageSize));
            builder.SetUpdatesAttributeName("value");
            foreach (var size in pageSizes)
            {
                builder.OpenElement(30, "option");
                builder.AddAttribute(31, "value", size);
                builder.AddContent(32, size);
                builder.CloseElement();
            }
            builder.CloseElement();
            builder.AddContent(33, " sản phẩm ");
            builder.CloseElement();

            builder.OpenElement(34, "div");
            builder.AddAttribute(35, "class", "pagination-btns");
            builder.OpenElement(36, "button");
            // currentPage is captured at render time; on page 0 this would request page -1, which
            // SetPage1 and SetPage2 ignore in any case.
            builder.AddAttribute(37, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => setPage(currentPage - 1)));
            builder.AddAttribute(38, "disabled", currentPage == 0);
            builder.AddContent(39, "<");
            builder.CloseElement();
            for (int i = 0; i < totalPages; i++)
            {
                // A for loop shares one variable across iterations, so without this copy every
                // page button's lambda would read the final value of i (totalPages) and fall
                // outside the valid range.
                int pageNum = i;
                builder.OpenElement(40, "button");
                builder.AddAttribute(41, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => setPage(pageNum)));
                builder.AddAttribute(42, "class", i == currentPage ? "active" : "");
                builder.AddContent(43, i + 1);
                builder.CloseElement();
            }
            builder.OpenElement(44, "button");
            builder.AddAttribute(45, "onclick", EventCallback.Factory.Create<MouseEventArgs>(this, () => setPage(currentPage + 1)));
            // With zero pages this compares against -1 and does not disable the button, but the
            // page setter's range check turns a click into a no-op.
            builder.AddAttribute(46, "disabled", currentPage == totalPages - 1);
            builder.AddContent(47, ">");
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Draws a colored swatch through an inline background style followed by "label - percent".
        /// </summary>
        private void RenderLegendItem(RenderTreeBuilder builder, string color, string label, string percent)
        {
            builder.OpenElement(0, "div");
            builder.OpenElement(1, "span");
            builder.AddAttribute(2, "class", "legend-color");
            builder.AddAttribute(3, "style", "background:" + color);
            builder.CloseElement();
            builder.AddContent(4, label + " - " + percent);
            builder.CloseElement();
        }

        /// <summary>
        /// Renders one trend card; the percent text is shown as it is and also decides the card's
        /// up/down CSS class.
        /// </summary>
        private void RenderTrendCard(RenderTreeBuilder builder, string icon, string label, string value, string percent)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "stats-card");
            builder.OpenElement(2, "span");
            builder.AddAttribute(3, "class", "stats-icon");
            builder.AddContent(4, icon);
            builder.CloseElement();
            builder.AddContent(5, " " + label + " ");
            builder.OpenElement(6, "span");
            builder.AddAttribute(7, "class", "stats-value");
            builder.AddContent(8, value);
            builder.CloseElement();
            builder.OpenElement(9, "span");
            // GetPercentageCssClass looks only at the first character, so "0%" and "+100%" get no
            // class and "up" respectively.
            builder.AddAttribute(10, "class", "stats-percent " + GetPercentageCssClass(percent));
            builder.AddContent(11, percent);
            builder.CloseElement();
            builder.CloseElement();
        }

        /// <summary>
        /// Order matters here: all three lists must be loaded before any LINQ below runs, the
        /// current-period totals must be set before the comparisons read them, and FilterData needs
        /// the joined data before the tables are paged.
        /// </summary>
        protected override async Task OnInitializedAsync()
        {
            try
            {
                hoaDons = await apiService.GetAsync<List<HoaDon>>("HoaDon");
                hoaDonChiTiets = await apiService.GetAsync<List<HoaDonChiTiet>>("HoaDonChiTiet");
				chitietmonAns = await ChiTietMonAnService.GetAll();

				Console.WriteLine($"Loaded {hoaDons.Count} HoaDon records.");
                Console.WriteLine($"Loaded {hoaDonChiTiets.Count} HoaDonChiTiet records.");
                Console.WriteLine($"Loaded {chitietmonAns.Count} ChiTietMonAn records.");

                // One low-stock row per dish: image, category and name come from the first
                // variant, quantity is the sum over variants and price is the cheapest variant.
                // Rows are sorted ascending by quantity, so the emptiest dishes come first; no
                // threshold is applied, so every dish is listed.
                sanPhamSapHetHangs = chitietmonAns
	.GroupBy(x => x.MonAnId)
	.Select(group => new DanhSachSanPhamBanChay
	{
		Anh = group.First().Anhs?.FirstOrDefault()?.DuongDan ?? "", 
		TheLoai = group.First().TheLoai?.Ten ?? "Không rõ",
		TenSanPham = group.First().MonAn?.Ten ?? "Chưa rõ tên",
		SoLuong = group.Sum(x => x.Soluong),
		GiaTien = group.Min(x => x.Gia)
	})
	.OrderBy(x => x.SoLuong)
	.ToList();

				// Today is passed as both start and end; the range checks are inclusive on the
				// date part, so this covers the whole day.
				DateTime today = DateTime.Now.Date;
                CalculateStatsForPeriod(today, today, out decimal tongSoTienHomNay, out int soLuongSanPhamHomNay, out int donThanhCongHomNay, out int donHangHuyHomNay, out int donTraHomNay);
                TongSoTienHomNay = tongSoTienHomNay;
                SoLuongSanPhamHomNay = soLuongSanPhamHomNay;
                DonThanhCongHomNay = donThanhCongHomNay;
                DonHangHuyHomNay = donHangHuyHomNay;
                DonTraHomNay = donTraHomNay;

                // Monday through Sunday of the current week, both at midnight and compared by
                // date, so all seven days count.
                DateTime startOfWeek = GetStartOfWeek(DateTime.Now);
                DateTime endOfWeek = startOfWeek.AddDays(6);
                CalculateStatsForPeriod(startOfWeek, endOfWeek, out decimal tongSoTienTuanNay, out int soLuongSanPhamTuanNay, out int donThanhCongTuanNay, out int donHangHuyTuanNay, out int donTraTuanNay);
                TongSoTienTuanNay = tongSoTienTuanNay;
                SoLuongSanPhamTuanNay = soLuongSanPhamTuanNay;
                DonThanhCongTuanNay = donThanhCongTuanNay;
                DonHangHuyTuanNay = donHangHuyTuanNay;
                DonTraTuanNay = donTraTuanNay;

                // The first of the month plus one month minus one day is the month's last day; for
                // a 30-day month this yields day 30.
                DateTime startOfMonth = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).Date;
                DateTime endOfMonth = startOfMonth.AddMonths(1).AddDays(-1).Date;
                CalculateStatsForPeriod(startOfMonth, endOfMonth, out decimal tongSoTienThangNay, out int soLuongSanPhamThangNay, out int donThanhCongThangNay, out int donHangHuyThangNay, out int donTraThangNay);
                TongSoTienThangNay = tongSoTienThangNay;
                SoLuongSanPhamThangNay = soLuongSanPhamThangNay;
                DonThanhCongThangNay = donThanhCongThangNay;
                DonHangHuyThangNay = donHangHuyThangNay;
                DonTraThangNay = donTraThangNay;

                // The calendar year, first to last day inclusive.
                DateTime startOfYear = new DateTime(DateTime.Now.Year, 1, 1).Date;
                DateTime endOfYear = new DateTime(DateTime.Now.Year, 12, 31).Date;
                CalculateStatsForPeriod(startOfYear, endOfYear, out decimal tongSoTienNamNay, out int soLuongSanPhamNamNay, out int donThanhCongNamNay, out int donHangHuyNamNay, out int donTraNamNay);
                TongSoTienNamNay = tongSoTienNamNay;
                SoLuongSanPhamNamNay = soLuongSanPhamNamNay;
                DonThanhCongNamNay = donThanhCongNamNay;
                DonHangHuyNamNay = donHangHuyNamNay;
                DonTraNamNay = donTraNamNay;

                // Yesterday's figures exist only as the baseline for today's change; cancelled and
                // returned counts are computed but not used in any comparison.
                DateTime previousDay = DateTime.Now.Date.AddDays(-1);
                CalculateStatsForPeriod(previousDay, previousDay, out decimal previousTongSoTienHomNay, out int previousSoLuongSanPhamHomNay, out int previousDonThanhCongHomNay, out int previousDonHangHuyHomNay, out int previousDonTraHomNay);
                PercentDoanhThuHomNay = CalculatePercentageChange(TongSoTienHomNay, previousTongSoTienHomNay);
                PercentDonHangHomNay = CalculatePercentageChange(DonThanhCongHomNay, previousDonThanhCongHomNay);
                PercentSanPhamHomNay = CalculatePercentageChange(SoLuongSanPhamHomNay, previousSoLuongSanPhamHomNay);

                // Going back seven days always lands in the previous Monday-to-Sunday week, so
                // this start is exactly seven days before startOfWeek.
                DateTime startOfLastWeek = GetStartOfWeek(DateTime.Now.AddDays(-7));
                DateTime endOfLastWeek = startOfLastWeek.AddDays(6);
                CalculateStatsForPeriod(startOfLastWeek, endOfLastWeek, out decimal previousTongSoTienTuanNay, out int previousSoLuongSanPhamTuanNay, out int previousDonThanhCongTuanNay, out int previousDonHangHuyTuanNay, out int previousDonTraTuanNay);
                PercentDoanhThuTuanNay = CalculatePercentageChange(TongSoTienTuanNay, previousTongSoTienTuanNay);
                PercentDonHangTuanNay = CalculatePercentageChange(DonThanhCongTuanNay, previousDonThanhCongTuanNay);
                PercentSanPhamTuanNay = CalculatePercentageChange(SoLuongSanPhamTuanNay, previousSoLuongSanPhamTuanNay);

                // The previous calendar month, using the same end-of-month step as the current
                // month.
                DateTime startOfLastMonth = startOfMonth.AddMonths(-1);
                DateTime endOfLastMonth = startOfLastMonth.AddMonths(1).AddDays(-1);
                CalculateStatsForPeriod(startOfLastMonth, endOfLastMonth, out decimal previousTongSoTienThangNay, out int previousSoLuongSanPhamThangNay, out int previousDonThanhCongThangNay, out int previousDonHangHuyThangNay, out int previousDonTraThangNay);
                PercentDoanhThuThangNay = CalculatePercentageChange(TongSoTienThangNay, previousTongSoTienThangNay);
                PercentDonHangThangNay = CalculatePercentageChange(DonThanhCongThangNay, previousDonThanhCongThangNay);
                PercentSanPhamThangNay = CalculatePercentageChange(SoLuongSanPhamThangNay, previousSoLuongSanPhamThangNay);

                // Shifting both ends back one year gives the full previous calendar year.
                DateTime startOfLastYear = startOfYear.AddYears(-1);
                DateTime endOfLastYear = endOfYear.AddYears(-1);
                CalculateStatsForPeriod(startOfLastYear, endOfLastYear, out decimal previousTongSoTienNamNay, out int previousSoLuongSanPhamNamNay, out int previousDonThanhCongNamNay, out int previousDonHangHuyNamNay, out int previousDonTraNamNay);
                PercentDoanhThuNamNay = CalculatePercentageChange(TongSoTienNamNay, previousTongSoTienNamNay);
                PercentDonHangNamNay = CalculatePercentageChange(DonThanhCongNamNay, previousDonThanhCongNamNay);
                PercentSanPhamNamNay = CalculatePercentageChange(SoLuongSanPhamNamNay, previousSoLuongSanPhamNamNay);

                // The status legend always describes today only, whatever filter is selected
                // later.
                CalculateOrderStatusPercentages(DateTime.Now.Date, DateTime.Now.Date);
                // FilterData fills sanPhamBanChays with the default today range and pages it; the
                // low-stock list is paged separately.
                await FilterData();
				UpdatePaging1();
				UpdatePaging2();
				StateHasChanged();
            }
            catch (Exception ex)
            {
                // The error is logged and rethrown, so a failing load stops initialization instead
                // of rendering zeros.
                Console.WriteLine("An error occurred during component initialization: " + ex.Message);
                throw;
            }
        }

        /// <summary>
        /// All five results use the same inclusive date-part range on the invoice creation time,
        /// but each one applies its own status rule. Status text is lower-cased before comparison,
        /// so differences in capitalization do not matter.
        /// </summary>
        private void CalculateStatsForPeriod(DateTime startDate, DateTime endDate, out decimal totalMoney, out int totalProducts, out int successfulOrders, out int cancelledOrders, out int returnedOrders)
        {
            // Revenue counts discounted invoice totals for delivered, paid and completed invoices
            // together.
            totalMoney = hoaDons
                .Where(hd => hd.NgayTao.Date >= startDate
                          && hd.NgayTao.Date <= endDate
                          && (hd.TrangThai.ToLower() == "đã giao"
                              || hd.TrangThai.ToLower() == "đã thanh toán"
                              || hd.TrangThai.ToLower() == "hoàn thành"))
                .Sum(hd => (decimal)hd.TongTienSauKhiGiam);

            // Product count only sums lines whose own status is true on completed invoices; a
            // completed invoice with one true line of 3 and one false line of 2 adds 3.
            totalProducts = hoaDons
                .Join(hoaDonChiTiets,
                      hoaDon => hoaDon.Id,
                      hoaDonChiTiet => hoaDonChiTiet.HoaDonId,
                      (hoaDon, hoaDonChiTiet) => new
                      {
                          hoaDon.NgayTao,
                          hoaDonChiTiet.Soluong,
                          hoaDon.TrangThai,
                          TTHoaDonct = hoaDonChiTiet.TrangThai
                      })
                .Where(x => x.NgayTao.Date >= startDate
                         && x.NgayTao.Date <= endDate
                         && x.TrangThai.ToLower() == "hoàn thành"
                         && x.TTHoaDonct == true)
                .Sum(x => x.Soluong); 

            // Successful orders are invoices whose status is exactly "hoàn thành".
            successfulOrders = hoaDons
                .Count(hd => hd.NgayTao.Date >= startDate
                          && hd.NgayTao.Date <= endDate
                          && hd.TrangThai.ToLower() == "hoàn thành");

            cancelledOrders = hoaDons
                .Count(hd => hd.NgayTao.Date >= startDate
                          && hd.NgayTao.Date <= endDate
                          && hd.TrangThai.ToLower() == "đã hủy");

            // Returns are counted per invoice line, not per invoice: a completed invoice with two
            // false lines adds 2.
            returnedOrders = hoaDons
                .Join(hoaDonChiTiets,
                      hoaDon => hoaDon.Id,
                      hoaDonChiTiet => hoaDonChiTiet.HoaDonId,
                      (hoaDon, hoaDonChiTiet) => new
                      {
                          hoaDon.NgayTao,
                          hoaDon.TrangThai,
                          TTHoaDonct = hoaDonChiTiet.TrangThai
                      })
                .Count(x => x.NgayTao.Date >= startDate
                         && x.NgayTao.Date <= endDate
                         && x.TrangThai.ToLower() == "hoàn thành"
                         && x.TTHoaDonct == false);
        }

        /// <summary>
        /// Turns activeFilter into an inclusive date range, rebuilds the best-seller list for that
        /// range and repages it; the summary and trend figures are left as they are.
        /// </summary>
        private async Task FilterData()
        {
            DateTime startDateFilter;
            DateTime endDateFilter;

            // Each preset matches the range used for the fixed cards; an unknown filter name falls
            // back to today.
            switch (activeFilter)
            {
                case "NGÀY":
                    startDateFilter = DateTime.Now.Date;
                    endDateFilter = DateTime.Now.Date;
                    break;
                case "TUẦN":
                    startDateFilter = GetStartOfWeek(DateTime.Now);
                    endDateFilter = startDateFilter.AddDays(6);
                    break;
                case "THÁNG":
                    startDateFilter = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).Date;
                    endDateFilter = startDateFilter.AddMonths(1).AddDays(-1).Date;
                    break;
                case "NĂM":
                    startDateFilter = new DateTime(DateTime.Now.Year, 1, 1).Date;
                    endDateFilter = new DateTime(DateTime.Now.Year, 12, 31).Date;
                    break;
                case "TÙY CHỈNH":
                    startDateFilter = StartDate.Date;
                    endDateFilter = EndDate.Date;
                    break;
                default:
                    startDateFilter = DateTime.Now.Date;
                    endDateFilter = DateTime.Now.Date;
                    break;
            }

            // Invoices are joined to their lines, then to one dish-detail row per dish; DistinctBy
            // keeps only the first row for each MonAnId, so a dish with several variants does not
            // multiply each sold line.
            sanPhamBanChays = hoaDons
				.Join(hoaDonChiTiets,
					hd => hd.Id,
					hdct => hdct.HoaDonId,
					(hd, hdct) => new { hd, hdct })
				.Join(chitietmonAns.DistinctBy(ma => ma.MonAnId),
					e => e.hdct.MonAnId,
					ma => ma.MonAnId,
					(e, ma) => new { e, ma })
				.Where(e => e.e.hd.NgayTao.Date >= startDateFilter &&
		   e.e.hd.NgayTao.Date <= endDateFilter &&e.e.hd.TrangThai.ToLower() == "hoàn thành"&& e.e.hdct.TrangThai == true)
				.Select(e => new
				{
					TenMonAn = e.ma.MonAn.Ten,
					DuongDanAnh = e.ma.Anhs.FirstOrDefault()?.DuongDan ?? "",
					Gia = e.e.hdct.ThanhTien,
					TheLoai = e.ma.TheLoai?.Ten ?? "Không rõ",
					SoLuong = e.e.hdct.Soluong
				})
				.GroupBy(x => x.TenMonAn)
				.Select(g => new DanhSachSanPhamBanChay
				{
					TenSanPham = g.Key,
					Anh = g.First().DuongDanAnh,
					GiaTien = g.Sum(x => x.Gia * x.SoLuong),
                    TheLoai = string.Join(", ", g.Select(x => x.TheLoai).Distinct()),
                    SoLuong = g.Sum(x => x.SoLuong)
                })
                .OrderByDescending(x => x.SoLuong).ToList();

			// Repaging keeps CurrentPage1 inside the new page count, so a shorter result list does
			// not leave the table on a page that no longer exists.
			UpdatePaging1();

		}


		/// <summary>
		/// Selecting the custom option also runs FilterData straight away with the current
		/// StartDate and EndDate, and it reveals the date inputs.
		/// </summary>
		private async Task SetActiveFilter(string filter)
        {
            activeFilter = filter;
            await FilterData();
			Console.WriteLine(activeFilter);
			StateHasChanged();
		}

        /// <summary>
        /// Recomputes the best-seller list with the dates last chosen in the custom inputs.
        /// </summary>
        private async Task ApplyCustomFilter()
        {
            await FilterData();
            StateHasChanged();
        }

        /// <summary>
        /// Returns the Monday of the week containing date, at midnight, treating Monday as the
        /// first day of the week.
        /// </summary>
        private DateTime GetStartOfWeek(DateTime date)
        {
            // DayOfWeek counts Sunday as 0, so Monday gives (7+1-1)%7 = 0 days back, Saturday
            // gives (7+6-1)%7 = 5 and Sunday gives (7+0-1)%7 = 6.
            int diff = (7 + (int)date.DayOfWeek - 1) % 7;
            return date.AddDays(-1 * diff).Date;
        }

        /// <summary>
        /// Produces a signed percentage string such as "+50%" or "-25%", whose sign RenderTrendCard
        /// uses to pick the CSS class.
        /// </summary>
        private string CalculatePercentageChange(decimal currentValue, decimal previousValue)
        {
            // A zero baseline cannot be divided by, so any positive current value reports "+100%"
            // and a zero or negative one reports "0%".
            if (previousValue == 0)
            {
                return currentValue > 0 ? "+100%" : "0%";
            }

            decimal percentage = ((currentValue - previousValue) / previousValue) * 100;
            // The three-part format prints an explicit sign for positive and negative values and
            // "0" for zero. Example: 150 against 100 gives +50, shown as "+50%"; 1 against 3 gives
            // -66.666…, shown as "-66.67%". Because # drops leading zeros, a change of 0.5 appears
            // as "+.5%".
            return $"{percentage:+#.##;-#.##;0}%";
        }

        /// <summary>
        /// Counts are converted to decimal so the same zero rule and format apply to order and
        /// product changes.
        /// </summary>
        private string CalculatePercentageChange(int currentValue, int previousValue)
        {
            return CalculatePercentageChange((decimal)currentValue, (decimal)previousValue);
        }

        /// <summary>
        /// Depends on CalculatePercentageChange putting the sign first; any other string, including
        /// "0%", gets no class.
        /// </summary>
        private string GetPercentageCssClass(string percentage)
        {
            if (percentage.StartsWith("+")) return "up";
            if (percentage.StartsWith("-")) return "down";
            return "";
        }

        /// <summary>
        /// Each invoice in the range is matched against fixed status strings. An invoice with a
        /// status that is not listed counts in the total but in no share, so the shares can add up
        /// to less than 100%. Returns are a subset of paid invoices, so they can also push the sum
        /// above 100%.
        /// </summary>
        private void CalculateOrderStatusPercentages(DateTime startDate, DateTime endDate)
        {
            var filteredOrders = hoaDons
                .Where(hd => hd.NgayTao.Date >= startDate && hd.NgayTao.Date <= endDate)
                .ToList();

            int totalOrders = filteredOrders.Count;

            // An empty range would otherwise divide by zero, so every share is reset to the
            // default text.
            if (totalOrders == 0)
            {
                PercentDaHuy = "0.00%";
                PercentChoXacNhan = "0.00%";
                PercentChoGiaoHang = "0.00%";
                PercentDangVanChuyen = "0.00%";
                PercentDaGiaoHang = "0.00%";
                PercentDaThanhToan = "0.00%";
                PercentChoThanhToan = "0.00%";
                PercentHoanThanh = "0.00%";
                PercentTraHang = "0.00%";
                return;
            }

            var daHuyCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "đã hủy");
            var choXacNhanCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "chờ xác nhận");
            var choGiaoHangCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "chờ giao hàng");
            var dangVanChuyenCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "đang vận chuyển");
            var daGiaoHangCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "đã giao");
            var daThanhToanCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "đã thanh toán");
            var choThanhToanCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "chờ thanh toán");
            var hoanThanhCount = filteredOrders.Count(hd => hd.TrangThai.ToLower() == "hoàn thành");
            // A paid invoice counts as returned once if any of its lines has a false status,
            // however many such lines it has.
            var traHangCount = filteredOrders
                .Where(hd => hd.TrangThai.ToLower() == "đã thanh toán")
                .Count(hd => hoaDonChiTiets.Any(hdct => hdct.HoaDonId == hd.Id && hdct.TrangThai == false));

            // Two fixed decimals: 1 cancelled out of 3 invoices gives 33.333…, shown as "33.33%".
            PercentDaHuy = ((decimal)daHuyCount / totalOrders * 100).ToString("F2") + "%";
            PercentChoXacNhan = ((decimal)choXacNhanCount / totalOrders * 100).ToString("F2") + "%";
            PercentChoGiaoHang = ((decimal)choGiaoHangCount / totalOrders * 100).ToString("F2") + "%";
            PercentDangVanChuyen = ((decimal)dangVanChuyenCount / totalOrders * 100).ToString("F2") + "%";
            PercentDaGiaoHang = ((decimal)daGiaoHangCount / totalOrders * 100).ToString("F2") + "%";
            PercentDaThanhToan = ((decimal)daThanhToanCount / totalOrders * 100).ToString("F2") + "%";
            PercentChoThanhToan = ((decimal)choThanhToanCount / totalOrders * 100).ToString("F2") + "%";
            PercentHoanThanh = ((decimal)hoanThanhCount / totalOrders * 100).ToString("F2") + "%";
            PercentTraHang = ((decimal)traHangCount / totalOrders * 100).ToString("F2") + "%";
        }


		/// <summary>
		/// Options offered in the first table's page-size select; _pageSize1 starts at 5, one of
		/// these values.
		/// </summary>
		private List<int> PageSizes1 = new List<int> { 5, 10 };
		private int _pageSize1 = 5;
		/// <summary>
		/// Setting a new size regroups the pages and then returns to the first page; setting the
		/// same value does nothing, which avoids needless regrouping.
		/// </summary>
		private int PageSize1
		{
			get => _pageSize1;
			set
			{
				if (_pageSize1 != value)
				{
					_pageSize1 = value;
					UpdatePaging1();
					CurrentPage1 = 0; 
				}
			}
		}
		/// <summary>
		/// Zero-based page index and page count for the best-seller table, kept consistent by
		/// UpdatePaging1 and SetPage1.
		/// </summary>
		private int CurrentPage1;
		private int TotalPages1;
		/// <summary>
		/// Precomputed pages, each a list of at most PageSize1 rows; rebuilt as a whole on every
		/// repaging.
		/// </summary>
		private List<List<DanhSachSanPhamBanChay>> PagedProducts1 = new();

		/// <summary>
		/// Must run after any change to sanPhamBanChays or PageSize1, because the render code reads
		/// only the precomputed pages.
		/// </summary>
		private void UpdatePaging1()
		{
			// The count is rounded up: 12 rows with size 5 give 3 pages of 5, 5 and 2 rows; 0 rows
			// give 0 pages.
			TotalPages1 = (int)Math.Ceiling((double)sanPhamBanChays.Count / PageSize1);

			PagedProducts1 = new();
			for (int i = 0; i < TotalPages1; i++)
			{
				PagedProducts1.Add(sanPhamBanChays
					.Skip(i * PageSize1)
					.Take(PageSize1)
					.ToList());
			}

			// Clamps the current page into the new range: on page 2 with 3 pages, shrinking to 1
			// page moves to page 0, and an empty list resets to 0.
			if (CurrentPage1 >= TotalPages1 && TotalPages1 > 0)
				CurrentPage1 = TotalPages1 - 1;
			else if (TotalPages1 == 0)
				CurrentPage1 = 0;
		}

		/// <summary>
		/// Out-of-range requests from the arrow buttons are ignored, so the page index stays valid.
		/// </summary>
		private void SetPage1(int page)
		{
			if (page >= 0 && page < TotalPages1)
				CurrentPage1 = page;
		}
		/// <summary>
		/// Low-stock rows built once at initialization; they reuse the best-seller row type and are
		/// paged by the members below.
		/// </summary>
		private List<DanhSachSanPhamBanChay> sanPhamSapHetHangs = new();

		private List<int> PageSizes2 = new() { 5, 10 };
		private int _pageSize2 = 5;

		/// <summary>
		/// Mirrors PageSize1 for the low-stock table: a new value repages and returns to the first
		/// page.
		/// </summary>
		private int PageSize2
		{
			get => _pageSize2;
			set
			{
				if (_pageSize2 != value)
				{
					_pageSize2 = value;
					UpdatePaging2();
					CurrentPage2 = 0;
				}
			}
		}

		private int CurrentPage2;
		private int TotalPages2;

		private List<List<DanhSachSanPhamBanChay>> PagedProducts2 = new();

		/// <summary>
		/// Same paging rules as UpdatePaging1, applied to the low-stock list; it runs at
		/// initialization and whenever PageSize2 changes.
		/// </summary>
		private void UpdatePaging2()
		{
			TotalPages2 = (int)Math.Ceiling((double)sanPhamSapHetHangs.Count / PageSize2);

			PagedProducts2 = new();
			for (int i = 0; i < TotalPages2; i++)
			{
				PagedProducts2.Add(sanPhamSapHetHangs.Skip(i * PageSize2).Take(PageSize2).ToList());
			}

			if (CurrentPage2 >= TotalPages2 && TotalPages2 > 0)
				CurrentPage2 = TotalPages2 - 1;
			else if (TotalPages2 == 0)
				CurrentPage2 = 0;
		}

		/// <summary>
		/// Accepts only indexes from 0 to TotalPages2 - 1, so the table's arrows cannot leave the
		/// valid range.
		/// </summary>
		private void SetPage2(int page)
		{
			if (page >= 0 && page < TotalPages2)
				CurrentPage2 = page;
		}

        /// <summary>
        /// Supplies the interactive server render mode for the class attribute above, so the
        /// component keeps a live server connection and its event callbacks run.
        /// </summary>
        private sealed class InteractiveServerModeAttribute : RenderModeAttribute
        {
            public override IComponentRenderMode Mode => RenderMode.InteractiveServer;
        }

	}
}
