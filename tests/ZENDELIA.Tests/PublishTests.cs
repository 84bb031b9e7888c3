/*
 * Provides the release helpers the other test classes use, and tests publishing itself. Release
 * walks SelectType, SelectCategory and the shop form, optionally uploads pictures, posts Fields to
 * /Home/Release, reads the new id from the success address and then posts ClearePicDictionary.
 * UpLoad sends a generated JPEG with the member key that UserKey scrapes from the form page.
 * Uploaded pictures are written to disk at once, and Saved checks those files under the web
 * folder.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZENDELIA.Tests
{
    public class PublishTests
    {
        /// <summary>
        /// Category key used by most releases in the tests; its form page is headed 数码家电--手机.
        /// </summary>
        public const string Phone = "E1F2A3B4-C5D6-4E7F-8091-A2B3C4D5E6F7";

        /// <summary>The fields of the publish and edit forms, with every required one filled in.</summary>
        public static string[] Fields(string title, string category, int shopType, params string[] more)
        {
            var fields = new System.Collections.Generic.List<string> { "Title", title, "ItemDeitalID", category, "InfoType", shopType.ToString(),
                "PromotionType", "288602C8-094D-445B-B51F-52FCA8A9551C", "InfoSource", "FF2BB1F4-E4D7-43D7-9454-B478462993F7",
                "Other", "赠品", "OriginalPrice", "100", "Discount", "8", "PresentPrice", "80", "ShopUrl", "http://shop.example/", "Addres", "成都", "faceRadio", "" };
            // Extra name, value pairs, such as the edit form's hidden fields, are added after the
            // required ones.
            fields.AddRange(more);
            return fields.ToArray();
        }

        /// <summary>The member's key that a publish or edit form page sends with its pictures.</summary>
        public static string UserKey(string formPage)
        {
            // The form page's script carries userId: '…'; if it is absent, the key is an empty
            // string.
            return Regex.Match(formPage, @"userId: '([\w-]+)'").Groups[1].Value;
        }

        /// <summary>Uploads a picture from a publish or edit form page and returns its file name.</summary>
        public static string UpLoad(Browser browser, string controller, string formPage)
        {
            string answer = browser.Upload("/" + controller + "/UpLoad", "filedata", "photo.jpg", Browser.Jpeg(800, 600), "userId", UserKey(formPage));
            // The answer's first half plus .jpg is taken as the file name, so an answer "abcabc"
            // gives "abc.jpg".
            return answer.Substring(0, answer.Length / 2) + ".jpg";
        }

        /// <summary>Goes through SelectType and SelectCategory to the form, releases an item and returns its id.</summary>
        public static string Release(Browser browser, string title, string category, int shopType, int pictures = 0)
        {
            Assert.Contains("/Home/SelectCategory/" + shopType, browser.Get("/Home/SelectType"));
            // Shop type 1 goes through the WebShop form and any other type through EntityShop.
            string action = shopType == 1 ? "WebShop" : "EntityShop";
            Assert.Contains("/Home/" + action + "/" + category, browser.Get("/Home/SelectCategory/" + shopType));
            string form = browser.Get("/Home/" + action + "/" + category);
            for (int i = 0; i < pictures; i++)
            {
                UpLoad(browser, "Home", form);
            }
            browser.Post("/Home/Release", Fields(title, category, shopType));
            // The success page reached by the redirect is fetched again, and its h2 must read
            // 发布成功.
            Assert.Equal("发布成功", Regex.Match(browser.Get(browser.LastUrl.PathAndQuery), "<h2>(.*)</h2>").Groups[1].Value);
            // For a path like /Home/ReleaseSuccess/{id}, the segments are "/", "Home/",
            // "ReleaseSuccess/" and the id, so index 3 is the id.
            string id = browser.LastUrl.Segments[3];
            // Clearing after a release keeps the released pictures; it drops only pictures that
            // were never released.
            browser.Post("/Home/ClearePicDictionary");
            return id;
        }

        public static bool Saved(string folder, string picture)
        {
            return File.Exists(Path.Combine(Browser.WebDir, "Content/upload", folder, picture));
        }

        [Fact]
        public void ReleaseSavesEverySizeAndTheRemainingPictures()
        {
            string name, other;
            var browser = Browser.Member(out name);
            string form = browser.Get("/Home/WebShop/" + Phone);
            Assert.Contains("数码家电--手机", form);
            string kept = UpLoad(browser, "Home", form);
            string dropped = UpLoad(browser, "Home", form);
            // One upload writes both the thumbnail and the big file at once.
            Assert.True(Saved("thumbnail", kept) && Saved("big", kept) && Saved("big", dropped));
            var stranger = Browser.Member(out other);
            stranger.Upload("/Home/UpLoad", "filedata", "photo.jpg", Browser.Jpeg(800, 600), "userId", UserKey(form));
            stranger.Post("/Home/DeletePic", "id", kept);
            // The stranger's upload with the owner's key and its delete of kept leave kept in
            // place, and the final check shows that only kept belongs to the item.
            Assert.True(Saved("big", kept));

            browser.Post("/Home/DeletePic", "id", dropped);
            Assert.False(Saved("thumbnail", dropped) || Saved("big", dropped));

            string success = browser.Post("/Home/Release", Fields("发布测试", Phone, 1));
            Assert.Contains("发布成功", success);
            string details = browser.Get("/Home/ProductDetails/" + browser.LastUrl.Segments[3]);
            Assert.Equal(new[] { kept }, Regex.Matches(details, @"upload/big/(\d+\.jpg)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray());
        }

        [Fact]
        public void LeavingTheFormWithoutReleasingDropsItsPictures()
        {
            string name;
            var browser = Browser.Member(out name);
            string picture = UpLoad(browser, "Home", browser.Get("/Home/EntityShop/" + Phone));
            Assert.True(Saved("big", picture));
            // Leaving the form without releasing deletes the unreleased picture from both folders.
            browser.Post("/Home/ClearePicDictionary");
            Assert.False(Saved("big", picture) || Saved("thumbnail", picture));

            string id = Release(browser, "无图片", Phone, 2);
            // A later release without pictures must show no big image, so the cleared picture did
            // not carry over.
            Assert.DoesNotContain("/Content/upload/big/", browser.Get("/Home/ProductDetails/" + id));
        }

        [Fact]
        public void AnInvalidReleaseGoesToReleaseErroy()
        {
            string name;
            var browser = Browser.Member(out name);
            browser.Post("/Home/Release", Fields("", Phone, 1));
            Assert.Equal("/Home/ReleaseErroy", browser.LastUrl.AbsolutePath);
            Assert.DoesNotContain("/PublishInfo/WebShopEdit/", browser.Get("/PublishInfo/MyHome"));
        }

        [Fact]
        public void XhUploadSavesAllowedFilesAndRefusesTheOthers()
        {
            var browser = new Browser();
            // XhUpload works without logging on; its answer gives the saved file's address under a
            // day_ folder with six digits, and the file must hold exactly the 3 bytes sent.
            string answer = browser.Upload("/Home/XhUpload", "filedata", "desc.png", new byte[] { 1, 2, 3 });
            string url = Regex.Match(answer, @"'url':'(/Content/upload/day_\d{6}/\d+\.png)'").Groups[1].Value;
            Assert.Equal(3, File.ReadAllBytes(Browser.WebDir + url).Length);

            Assert.Contains("'err':'无数据提交'", browser.Upload("/Home/XhUpload", "filedata", "empty.jpg", new byte[0]));
            // 2097153 bytes is one above the 2097152-byte limit named in the error.
            Assert.Contains("'err':'文件大小超过2097152字节'", browser.Upload("/Home/XhUpload", "filedata", "big.jpg", new byte[2097153]));
            Assert.Contains("'err':'上传文件扩展名必需为：", browser.Upload("/Home/XhUpload", "filedata", "run.exe", new byte[] { 1 }));
        }
    }
}
