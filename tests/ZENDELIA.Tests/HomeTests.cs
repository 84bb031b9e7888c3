/*
 * Checks that an anonymous home page shows each of seven seeded category names as link text and
 * links to one category's product list by its key.
 */
using Xunit;

namespace ZENDELIA.Tests
{
    public class HomeTests
    {
        [Fact]
        public void HomePageShowsTheSeededProductCategories()
        {
            string page = new Browser().Get("/");
            foreach (string name in new[] { "服装鞋包", "数码家电", "美食特产", "家居日用", "美妆个护", "母婴玩具", "手机" })
            {
                Assert.Contains(">" + name + "</a>", page);
            }
            Assert.Contains("/Home/ProductList?categoryId=D6555FCA-1C55-4EE8-B5A3-9D071F38BDC8", page);
        }
    }
}
