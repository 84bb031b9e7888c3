/*
 * Tests the member's own item pages. MyHome lists only the logged-on member's items of the chosen
 * shop type, searches regardless of case and answers ajax with a bare table. Editing an item
 * changes its title, category and pictures, while another member's attempts to delete a picture,
 * save the item or upload to it leave the item as it was.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZENDELIA.Tests
{
    public class MyHomeTests
    {
        [Fact]
        public void MyHomeListsOnlyTheMembersItemsOfTheChosenShopType()
        {
            string name, other;
            var browser = Browser.Member(out name);
            string apple = PublishTests.Release(browser, "Apple " + name, PublishTests.Phone, 1);
            string pear = PublishTests.Release(browser, "Pear " + name, PublishTests.Phone, 1);
            string shop = PublishTests.Release(browser, "Shop " + name, PublishTests.Phone, 2);
            // A second member's item must not appear in the first member's list.
            string foreign = PublishTests.Release(Browser.Member(out other), "Apple " + other, PublishTests.Phone, 1);

            string mine = browser.Get("/PublishInfo/MyHome");
            Assert.Contains(apple, mine);
            Assert.Contains("/PublishInfo/WebShopEdit/" + pear, mine);
            Assert.DoesNotContain(shop, mine);
            Assert.DoesNotContain(foreign, mine);
            // type=2 switches the list to entity-shop items, which link to EntityShopEdit.
            Assert.Contains("/PublishInfo/EntityShopEdit/" + shop, browser.Get("/PublishInfo/MyHome?type=2"));

            // The lower-case term "apple" must find the "Apple " title and not the "Pear " one.
            string found = browser.Get("/PublishInfo/MyHome?searchString=apple&sortOrder=Date", true);
            Assert.StartsWith("<table>", found.Trim());
            Assert.Contains(apple, found);
            Assert.DoesNotContain(pear, found);
        }

        [Fact]
        public void EditingChangesTheItemAndItsPictures()
        {
            string name, other;
            var browser = Browser.Member(out name);
            string id = PublishTests.Release(browser, "修改前" + name, PublishTests.Phone, 1, 1);
            string form = browser.Get("/PublishInfo/WebShopEdit/" + id);
            string old = Regex.Match(form, @"thumbnail/(\d+\.jpg)").Groups[1].Value;
            Assert.Contains("<option selected=\"selected\" value=\"D6555FCA-1C55-4EE8-B5A3-9D071F38BDC8\">数码家电</option>", form);
            Assert.Contains("\"Text\":\"女装\"", browser.Get("/PublishInfo/QY?ParentID=D3BB0CB2-1687-4695-B465-FCD62E4C8359"));

            // Hidden values from the edit form, appended to Fields on every save below so each
            // save targets this item.
            string[] hidden = { "InformationID", id, "PublishID", Browser.Field(form, "PublishID"), "PublishDate", Browser.Field(form, "PublishDate"), "Status", "1" };
            var stranger = Browser.Member(out other);
            // The stranger's DeletePic must leave the owner's big picture on disk.
            stranger.Post("/PublishInfo/DeletePic", "id", old, "infoid", id);
            Assert.True(PublishTests.Saved("big", old));
            stranger.Post("/PublishInfo/Save", PublishTests.Fields("别人改" + other, PublishTests.Phone, 1, hidden));
            Assert.Equal("/PublishInfo/ReleaseErroy", stranger.LastUrl.AbsolutePath);
            // The stranger uploads with the owner's key; the details page later shows only added,
            // so this upload is not attached to the item.
            stranger.Upload("/PublishInfo/UpLoad", "filedata", "photo.jpg", Browser.Jpeg(800, 600), "userId", PublishTests.UserKey(form));

            string added = PublishTests.UpLoad(browser, "PublishInfo", form);
            string dropped = PublishTests.UpLoad(browser, "PublishInfo", form);
            browser.Post("/PublishInfo/DeletePic", "id", dropped, "infoid", id);
            // Removing the new upload and the original picture must delete both of their big
            // files.
            browser.Post("/PublishInfo/DeletePic", "id", old, "infoid", id);
            Assert.False(PublishTests.Saved("big", old) || PublishTests.Saved("big", dropped));

            browser.Post("/PublishInfo/Save", PublishTests.Fields("修改后" + name, "F7E6D5C4-B3A2-4190-8F7E-6D5C4B3A2918", 1, hidden));
            Assert.Equal("/PublishInfo/ReleaseSuccess/" + id, browser.LastUrl.AbsolutePath);
            browser.Post("/PublishInfo/ClearePicDictionary");

            string details = browser.Get("/Home/ProductDetails/" + id);
            Assert.Contains("<h2>修改后" + name + "</h2>", details);
            // Exactly one thumbnail, the one uploaded and kept here, must remain on the product
            // page.
            Assert.Equal(new[] { added }, Regex.Matches(details, @"thumbnail/(\d*\.jpg)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
            Assert.Contains(id, browser.Get("/Home/ProductList?categoryId=F7E6D5C4-B3A2-4190-8F7E-6D5C4B3A2918"));

            // An empty title sends even the owner's save to ReleaseErroy.
            browser.Post("/PublishInfo/Save", PublishTests.Fields("", "F7E6D5C4-B3A2-4190-8F7E-6D5C4B3A2918", 1, hidden));
            Assert.Equal("/PublishInfo/ReleaseErroy", browser.LastUrl.AbsolutePath);
        }
    }
}
