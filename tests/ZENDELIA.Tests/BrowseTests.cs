/*
 * Checks the public pages as an anonymous visitor after a fresh member has released items. The
 * home page and the entity store each list only items of their own shop type. Product and
 * promotion lists sort by date and answer an ajax request with a bare fragment. A review shows
 * under the member's name or as 游客, and an empty review is not saved.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace ZENDELIA.Tests
{
    public class BrowseTests
    {
        [Fact]
        public void HomeAndEntityStoreShowTheNewestItemsOfTheirShopType()
        {
            string name;
            var browser = Browser.Member(out name);
            // The shop type 1 item with a picture must reach the home page and the shop type 2
            // item must reach the entity store; each new Browser has no cookies, so those pages
            // are seen as a guest.
            string web = PublishTests.Release(browser, "网店" + name, PublishTests.Phone, 1, 1);
            string entity = PublishTests.Release(browser, "实体店" + name, PublishTests.Phone, 2);

            string home = new Browser().Get("/");
            Assert.Contains("/Home/ProductDetails/" + web, home);
            Assert.DoesNotContain(entity, home);
            Assert.Contains("/Content/upload/thumbnail/", home);
            Assert.Contains("PromotionType=main&amp;PromotionTypeId=288602C8-094D-445B-B51F-52FCA8A9551C&amp;typeId=1", home);

            string store = new Browser().Get("/Home/EntityStore");
            Assert.Contains("/Home/ProductDetails/" + entity, store);
            Assert.Contains("/Content/upload/product_imgs/product_01.jpg", store);
            Assert.DoesNotContain(web, store);
            Assert.Contains("关于 ZENDELIA", new Browser().Get("/Home/About"));
        }

        [Fact]
        public void ProductListAndMoreListSortByDateAndAnswerAjaxWithTheList()
        {
            const string toys = "0EFECA0B-A21A-4B29-BAEE-6A8E5E844CA2";
            string name;
            var browser = Browser.Member(out name);
            string older = PublishTests.Release(browser, "旧" + name, toys, 2);
            string newer = PublishTests.Release(browser, "新" + name, toys, 2);

            string list = new Browser().Get("/Home/ProductList?categoryId=" + toys);
            Assert.Contains("<h2>母婴玩具</h2>", list);
            // Without a sortOrder the newer item comes first, and the page links to the Date sort,
            // which reverses the order.
            Assert.True(list.IndexOf(newer) < list.IndexOf(older));
            Assert.Contains("sortOrder=Date", list);

            string sorted = new Browser().Get("/Home/ProductList?categoryId=" + toys + "&sortOrder=Date", true);
            Assert.DoesNotContain("<html", sorted);
            Assert.True(sorted.IndexOf(older) < sorted.IndexOf(newer));

            string more = new Browser().Get("/Home/MoreList?PromotionType=main&PromotionTypeId=288602C8-094D-445B-B51F-52FCA8A9551C&typeId=2");
            Assert.Contains("<h2>新品促销</h2>", more);
            Assert.Contains(newer, more);
            // typeId matches the shop type the item was released with: the type 2 item shows for
            // typeId=2 and not for typeId=1.
            Assert.DoesNotContain(newer, new Browser().Get("/Home/MoreList?PromotionType=main&PromotionTypeId=288602C8-094D-445B-B51F-52FCA8A9551C&typeId=1", true));
        }

        [Fact]
        public void ReviewsAreSavedUnderTheMemberOrAsGuestAndNeverEmpty()
        {
            string name;
            var member = Browser.Member(out name);
            string id = PublishTests.Release(member, "评论" + name, PublishTests.Phone, 1);

            member.Post("/Home/ProductDetails", "InformationID", id, "reviewContent", "会员评论");
            Assert.Equal("/Home/ProductDetails/" + id, member.LastUrl.AbsolutePath);
            var guest = new Browser();
            guest.Post("/Home/ProductDetails", "InformationID", id, "reviewContent", "游客评论");
            // The empty review is posted as well, but only two review boxes are counted below, so
            // it is not saved.
            guest.Post("/Home/ProductDetails", "InformationID", id, "reviewContent", "");

            // Singleline lets the lazy match cross lines and stop at the first closing div that is
            // followed by the review form.
            string reviews = Regex.Match(guest.Get("/Home/ProductDetails/" + id), "<div id=\"reviews\">(.*?)</div>\\s*<form", RegexOptions.Singleline).Groups[1].Value;
            Assert.Contains("<b>" + name + "</b>", reviews);
            Assert.Contains("会员评论", reviews);
            Assert.Contains("<b>游客</b>", reviews);
            Assert.Equal(2, Regex.Matches(reviews, "class=\"box\"").Count);
        }
    }
}
