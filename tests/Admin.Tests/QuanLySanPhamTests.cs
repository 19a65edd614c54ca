/*
 * Seeds eight MonAn records and checks the QuanLySanPham list: its four counters, six cards per
 * page, case-insensitive search, the inactive filter, and navigation from a card and from the add
 * button.
 */
using Admin.Components.Pages.QuanLySanPham;
using Bunit;
using Xunit;

namespace Admin.Tests
{
    public class QuanLySanPhamTests : SiteTest
    {
        [Fact]
        public async Task Lists_counts_searches_filters_pages_and_navigates()
        {
            for (var i = 1; i <= 8; i++)
            {
                await Post("MonAn", new
                {
                    id = $"MA00{i}",
                    ten = i == 3 ? "Bún chả" : $"Món {i}",
                    trangThai = i < 6 || i == 8,
                    hanSuDung = i == 8 ? DateTime.Now.AddDays(-1) : DateTime.Now.AddDays(i),
                });
            }

            var cut = Render<QuanLySanPham>();

            // Counters from the seed: 8 in total. trangThai is true for 1–5 and 8, but 8 expired
            // yesterday, leaving 5 active. Items 6 and 7 make 2 inactive, and item 8 is the 1
            // expired.
            cut.WaitForAssertion(() => Assert.Equal(new[] { "8", "5", "2", "1" }, cut.FindAll(".stat-card h3").Select(h => h.TextContent)));
            Assert.Equal(6, cut.FindAll(".product-card").Count);
            // Eight cards at six per page leave Món 7 and Món 8 for page 2, and the second of
            // those, Món 8, is marked expired.
            await cut.InvokeAsync(() => cut.FindAll(".pagination button").Single(button => button.TextContent == "2").Click());
            Assert.Equal(new[] { "Món 7", "Món 8" }, cut.FindAll(".product-title").Select(h => h.TextContent));
            Assert.Equal("Hết hạn", cut.FindAll(".product-status")[1].TextContent);

            cut.Find(".search-box input").Input("bún");
            Assert.Equal("Bún chả", cut.Find(".product-title").TextContent);
            Assert.Single(cut.FindAll(".product-card"));

            cut.Find(".search-box input").Input("");
            cut.Find(".filter-select").Change("inactive");
            // Only items 6 and 7 are inactive, and two cards fit on one page, so no pagination
            // renders.
            Assert.Equal(new[] { "Món 6", "Món 7" }, cut.FindAll(".product-title").Select(h => h.TextContent));
            Assert.Empty(cut.FindAll(".pagination"));

            cut.Find(".btn-view").Click();
            Assert.EndsWith("/mon-an/MA006", CurrentUri);
            cut.Find(".add-btn").Click();
            Assert.EndsWith("/them-mon-an", CurrentUri);
        }
    }
}
