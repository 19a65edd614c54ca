/*
 * Seeds orders, order lines, dishes and details, renders the ThongKe page and checks its figures
 * against hand-computed values. These cover today's revenue card, the day-over-day change, the
 * status legend, the best-seller rows with amounts and categories, a custom date range, and
 * best-seller paging by page size. Amounts are formatted in the current culture so they match the
 * page's separators.
 */
using Admin.Components.Pages.ThongKe;
using Bunit;
using Xunit;

namespace Admin.Tests
{
    public class ThongKeTests : SiteTest
    {
        [Fact]
        public async Task Orders_of_today_yesterday_and_last_month_fill_the_cards_legend_and_best_sellers()
        {
            var theLoai = Guid.NewGuid();
            var (homNay, huy, homQua, thangTruoc) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            object HoaDon(Guid id, DateTime ngay, string trangThai, double tien) => new { id, ngayTao = ngay, trangThai, tongTienSauKhiGiam = tien };
            object Dong(Guid hoaDonId, int soluong, decimal thanhTien, bool trangThai) => new { id = Guid.NewGuid(), hoaDonId, monAnId = "MA001", soluong, thanhTien, trangThai };
            await Post("TheLoai", new { id = theLoai, ten = "Món nước" });
            await Post("MonAn", new { id = "MA001", ten = "Phở bò", trangThai = true });
            await Post("ChiTietMonAn", new { id = Guid.NewGuid(), monAnId = "MA001", theLoaiId = theLoai, gia = 50000, soluong = 10 },
                new { id = Guid.NewGuid(), monAnId = "MA001", theLoaiId = theLoai, gia = 70000, soluong = 5 });
            await Post("MonAn", new { id = "banhmi", ten = "Banh Mi", trangThai = true });
            await Post("ChiTietMonAn", new { id = Guid.NewGuid(), monAnId = "banhmi", gia = 20000, soluong = 5 });
            // There are two orders today, one completed (100000) and one cancelled (40000), plus
            // one yesterday (80000) and one a month back (300000).
            await Post("HoaDon", HoaDon(homNay, DateTime.Now, "Hoàn thành", 100000), HoaDon(huy, DateTime.Now, "Đã hủy", 40000),
                HoaDon(homQua, DateTime.Now.AddDays(-1), "Hoàn thành", 80000), HoaDon(thangTruoc, DateTime.Now.AddMonths(-1), "Hoàn thành", 300000));
            // Today's MA001 lines are quantity 2 flagged true and quantity 1 flagged false;
            // banhmi's detail carries no theLoaiId.
            await Post("HoaDonChiTiet", Dong(homNay, 2, 50000, true), Dong(homNay, 1, 50000, false), Dong(homQua, 1, 80000, true), Dong(thangTruoc, 3, 100000, true),
                new { id = Guid.NewGuid(), hoaDonId = homNay, monAnId = "banhmi", soluong = 1, thanhTien = 20000m, trangThai = true });

            var cut = Render<ThongKe>();

            // Only the completed order counts: 100000, with the cancelled 40000 left out.
            cut.WaitForAssertion(() => Assert.Equal(100000m.ToString("N0") + " ₫", cut.Find(".stat-card.today .stat-value").TextContent));
            Assert.Equal("Sản phẩm 3 | Đơn thành công 1 | Đơn huỷ 1 | Đơn trả 1", cut.Find(".stat-card.today .stat-detail").TextContent);
            var doanhThuNgay = cut.FindAll(".stats-card").First(card => card.TextContent.Contains("Doanh thu ngày"));
            // (100000 − 80000) / 80000 gives a 25% rise over yesterday's completed order.
            Assert.Equal("+25%", doanhThuNgay.QuerySelector(".stats-percent.up").TextContent);
            var legend = cut.Find(".chart-legend .chart-legend").TextContent;
            // The legend covers today's two orders: one cancelled and one completed, 50.00% each,
            // and none in "Chờ xác nhận"; over all four orders the split would be 75/25.
            Assert.Contains("Đã huỷ - " + 50m.ToString("F2") + "%", legend);
            Assert.Contains("Hoàn thành - " + 50m.ToString("F2") + "%", legend);
            Assert.Contains("Chờ xác nhận - " + 0m.ToString("F2") + "%", legend);
            // Quantity 2 counts only the line flagged true; the amount is 2 × 50000 = 100000, and
            // the category comes from the dish detail's TheLoai.
            Assert.Equal(new[] { "", "Phở bò", "2", 100000m.ToString("N0") + " ₫", "Món nước" }, BestSeller(cut));
            // Banh Mi's detail has no theLoaiId, so its category cell shows "Không rõ".
            Assert.Equal(new[] { "", "Banh Mi", "1", 20000m.ToString("N0") + " ₫", "Không rõ" }, BestSeller(cut, 1));
            Assert.Equal(new[] { "Banh Mi", "Phở bò" }, cut.FindAll(".product-table")[1].QuerySelectorAll("tbody tr td:nth-child(2)").Select(td => td.TextContent));

            await cut.InvokeAsync(() => cut.FindAll(".filter-btn").Single(button => button.TextContent == "TÙY CHỈNH").Click());
            cut.FindAll(".custom-date-filter input")[0].Change(DateTime.Now.AddMonths(-1).ToString("yyyy-MM-dd"));
            cut.FindAll(".custom-date-filter input")[1].Change(DateTime.Now.ToString("yyyy-MM-dd"));
            cut.Find(".custom-date-filter button").Click();
            // From a month ago to today, MA001's true lines give 2 + 1 + 3 = 6 units and 2×50000 +
            // 1×80000 + 3×100000 = 480000.
            Assert.Equal(new[] { "", "Phở bò", "6", 480000m.ToString("N0") + " ₫", "Món nước" }, BestSeller(cut));
        }

        [Fact]
        public async Task Best_sellers_page_by_the_chosen_size_and_a_lower_day_shows_a_fall()
        {
            var (homNay, homQua, theLoai) = (Guid.NewGuid(), Guid.NewGuid(), Guid.NewGuid());
            await Post("TheLoai", new { id = theLoai, ten = "Món nước" });
            await Post("HoaDon", new { id = homNay, ngayTao = DateTime.Now, trangThai = "Hoàn thành", tongTienSauKhiGiam = 30000.0 },
                new { id = homQua, ngayTao = DateTime.Now.AddDays(-1), trangThai = "Hoàn thành", tongTienSauKhiGiam = 40000.0 });
            // Dish i sells i units today, so the best sellers rank Món 6 down to Món 1, five per
            // page.
            for (var i = 1; i <= 6; i++)
            {
                await Post("MonAn", new { id = $"MA00{i}", ten = $"Món {i}" });
                await Post("ChiTietMonAn", new { id = Guid.NewGuid(), monAnId = $"MA00{i}", theLoaiId = theLoai, gia = 10000, soluong = 1 });
                await Post("HoaDonChiTiet", new { id = Guid.NewGuid(), hoaDonId = homNay, monAnId = $"MA00{i}", soluong = i, thanhTien = 10000, trangThai = true });
            }

            var cut = Render<ThongKe>();

            cut.WaitForAssertion(() => Assert.Equal(new[] { "Món 6", "Món 5", "Món 4", "Món 3", "Món 2" }, BestSellerNames(cut)));
            // (30000 − 40000) / 40000 = −25%; the card follows the HoaDon totals, not the line
            // amounts.
            Assert.Equal("-25%", cut.FindAll(".stats-card").First(card => card.TextContent.Contains("Doanh thu ngày")).QuerySelector(".stats-percent.down").TextContent);
            // The third button of the first pager moves to page 2, which holds only the sixth
            // dish.
            await cut.InvokeAsync(() => cut.FindAll(".pagination-btns")[0].QuerySelectorAll("button")[2].Click());
            Assert.Equal(new[] { "Món 1" }, BestSellerNames(cut));
            // A page size of 10 fits all six dishes, leaving a single active page button.
            cut.Find(".table-pagination select").Change("10");
            Assert.Equal(6, BestSellerNames(cut).Length);
            Assert.Single(cut.FindAll(".pagination-btns")[0].QuerySelectorAll("button.active"));
        }

        private static string[] BestSellerNames(IRenderedComponent<ThongKe> cut)
        {
            // Column 2 of the first product table holds the dish names.
            return cut.FindAll(".product-table")[0].QuerySelectorAll("tbody tr td:nth-child(2)").Select(td => td.TextContent).ToArray();
        }

        private static string[] BestSeller(IRenderedComponent<ThongKe> cut, int row = 0)
        {
            return cut.FindAll(".product-table")[0].QuerySelectorAll("tbody tr")[row].QuerySelectorAll("td").Select(td => td.TextContent).ToArray();
        }
    }
}
