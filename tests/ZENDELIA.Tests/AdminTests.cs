/*
 * Drives the site's management pages through one Browser kept in a field, checking that
 * announcements, dictionary trees, published items and users can be created, listed, sorted,
 * edited and deleted, and that an empty required field brings the form back with its message. Each
 * test makes its own rows with Browser.NewName or a fresh member from Browser.Member, so earlier
 * runs' data does not collide. Ids of new rows are read from list pages with IdAfter. Edit posts
 * resend the hidden values read back from the edit form with Browser.Field.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace ZENDELIA.Tests
{
    public class AdminTests
    {
        /// <summary>
        /// Type key posted as ItemID or UserType in every create and edit form of this file.
        /// </summary>
        private const string PersonType = "C862523F-1034-4473-B306-3B3EDB876F77";
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts with an empty cookie
        /// container here.
        /// </summary>
        private readonly Browser admin = new Browser();

        /// <summary>
        /// The member's key is read from the member's own publish form page through
        /// PublishTests.UserKey; the admin forms post it as CreatePersonID or PublishID.
        /// </summary>
        private static string UserId(Browser member)
        {
            return PublishTests.UserKey(member.Get("/Home/WebShop/" + PublishTests.Phone));
        }

        /// <summary>
        /// Returns the id in the first "/action/id" link after the first occurrence of text, and
        /// fails the test if text is not on the page. If no such link follows, the failed match
        /// gives an empty string. For example, a page "…公告x1 … /Details/ab-12 …" with action
        /// "Details" gives "ab-12".
        /// </summary>
        private static string IdAfter(string page, string text, string action)
        {
            int at = page.IndexOf(text);
            Assert.True(at >= 0, text + " is not listed");
            // Searching from the text onward ties the id to the row holding that text rather than
            // to the first row of the list.
            return Regex.Match(page.Substring(at), "/" + action + @"/([\w-]+)").Groups[1].Value;
        }

        [Fact]
        public void AnnouncementsAreCreatedShownEditedAndDeleted()
        {
            // Only content gets a new name here; name is filled by the out parameter on the next
            // line.
            string name, content = Browser.NewName("公告");
            string userId = UserId(Browser.Member(out name));
            // The create form's person list must already offer the new member by key and user
            // name.
            Assert.Contains("value=\"" + userId + "\">" + name + "</option>", admin.Get("/Admin/AnnouncementInfo/Create"));
            admin.Post("/Admin/AnnouncementInfo/Create", "ItemID", PersonType, "AnnouncementContent", content, "CreatePersonID", userId);
            string list = admin.Get("/Admin/AnnouncementInfo?sortOrder=Date+desc");
            string id = IdAfter(list, content, "Details");
            // Anonymous browsers must see the announcement with today's local date, formatted
            // yyyy-MM-dd, on the home page and on the entity store page.
            Assert.Contains(content + " (" + System.DateTime.Now.ToString("yyyy-MM-dd") + ")", new Browser().Get("/"));
            Assert.Contains(content, new Browser().Get("/Home/EntityStore"));

            string details = admin.Get("/Admin/AnnouncementInfo/Details/" + id);
            Assert.Contains("创建人：</label>" + name, details);
            Assert.Contains("所属类别：</label>个人", details);

            string form = admin.Get("/Admin/AnnouncementInfo/Edit/" + id);
            // CreateDate is sent back as the form showed it; only the content changes, with 改
            // appended.
            admin.Post("/Admin/AnnouncementInfo/Edit/" + id, "AnnouncementID", id, "CreatePersonID", userId, "CreateDate", Browser.Field(form, "CreateDate"),
                "ItemID", PersonType, "AnnouncementContent", content + "改");
            Assert.Contains(content + "改", admin.Get("/Admin/AnnouncementInfo/Details/" + id));

            // The delete needs the anti-forgery token, taken from the list page fetched earlier in
            // this same session so that it matches the session's cookie.
            admin.Post("/Admin/AnnouncementInfo/Delete/" + id, "__RequestVerificationToken", Browser.Field(list, "__RequestVerificationToken"));
            Assert.DoesNotContain(id, admin.Get("/Admin/AnnouncementInfo?sortOrder=Date+desc"));
        }

        [Fact]
        public void DictionaryTreeIsBuiltRenamedAndPruned()
        {
            string dict = Browser.NewName("字典");
            admin.Post("/Admin/Dict/Create", "ItemName", dict);
            string dictId = IdAfter(admin.Get("/Admin/Dict"), dict, "Details");
            // A new dictionary's details page holds one default root node; its id is the first
            // argument of the node('…', '请添加类别 call in the tree script.
            string root = Regex.Match(admin.Get("/Admin/Dict/Details/" + dictId), @"node\('([\w-]+)', '请添加类别").Groups[1].Value;

            Assert.Contains("请添加类别", admin.Get("/Admin/Dict/CreateDictDetial/" + root));
            // With rbtnDictId 1 the item is added under the posted node, as the _AjaxLoading call
            // on root later shows; with 0 it appears as a top-level node of the tree.
            admin.Post("/Admin/Dict/CreateDictDetial/" + root, "hidDictId", root, "rbtnDictId", "1", "itemDetialName", "子项", "OrderID", "1");
            // After the save the server redirects back to the dictionary's details page.
            Assert.Equal("/Admin/Dict/Details/" + dictId, admin.LastUrl.AbsolutePath);
            admin.Post("/Admin/Dict/CreateDictDetial/" + root, "hidDictId", root, "rbtnDictId", "0", "itemDetialName", "同级项", "OrderID", "2");
            string tree = admin.Get("/Admin/Dict/Details/" + dictId);
            Assert.Contains("请添加类别，该类别为系统默认添加，请右键修改类别名称', true)", tree);
            string sibling = Regex.Match(tree, @"node\('([\w-]+)', '同级项', false\)").Groups[1].Value;

            // _AjaxLoading answers with a JSON list of a node's children, each with Text, Value
            // and LoadOnDemand; the child's id is the Value of the entry whose Text is 子项.
            string children = admin.Post("/Admin/Dict/_AjaxLoading", "Value", root);
            string child = Regex.Match(children, "\"Text\":\"子项\",\"Value\":\"([\\w-]+)\",\"LoadOnDemand\":false").Groups[1].Value;
            admin.Post("/Admin/Dict/CreateDictDetial/" + child, "hidDictId", child, "rbtnDictId", "1", "itemDetialName", "孙项", "OrderID", "1");
            Assert.Contains("\"Text\":\"孙项\"", admin.Post("/Admin/Dict/_AjaxLoading", "Value", child));
            // EditNode renames the child, which shows when root's children are loaded again.
            admin.Post("/Admin/Dict/EditNode", "level", "0", "id", child, "text", "改名项");
            Assert.Contains("\"Text\":\"改名项\"", admin.Post("/Admin/Dict/_AjaxLoading", "Value", root));

            // Deleting root through DeleteNode also removes its subtree, since both root and child
            // answer an empty JSON array afterwards; the sibling is removed through Delete.
            admin.Post("/Admin/Dict/DeleteNode", "level", "0", "id", root);
            admin.Post("/Admin/Dict/Delete/" + sibling);
            Assert.DoesNotContain("tree.appendChild(node(", admin.Get("/Admin/Dict/Details/" + dictId));
            Assert.Equal("[]", admin.Post("/Admin/Dict/_AjaxLoading", "Value", root));
            Assert.Equal("[]", admin.Post("/Admin/Dict/_AjaxLoading", "Value", child));

            admin.Post("/Admin/Dict/Edit/" + dictId, "ItemID", dictId, "ItemName", dict + "改");
            Assert.Contains(dict + "改", admin.Get("/Admin/Dict"));
            // Unlike the other deletes in this file, the dictionary itself is deleted with a GET.
            admin.Get("/Admin/Dict/Delete/" + dictId);
            Assert.DoesNotContain(dictId, admin.Get("/Admin/Dict"));
        }

        [Fact]
        public void PublishedItemsAreSearchedEditedWithTheirPicturesAndDeleted()
        {
            string name;
            var member = Browser.Member(out name);
            // Both titles hold the member's name, so a search by that name finds both items;
            // earlier has no picture and id has one.
            string earlier = PublishTests.Release(member, "先发" + name, PublishTests.Phone, 1);
            string id = PublishTests.Release(member, "后台" + name, PublishTests.Phone, 1, 1);
            // The picture's file name is a run of digits with .jpg, read from the thumbnail link
            // on the product page.
            string picture = Regex.Match(member.Get("/Home/ProductDetails/" + id), @"thumbnail/(\d+\.jpg)").Groups[1].Value;

            // The name is upper-cased while the titles hold NewName's lower-case hex, so the
            // search must ignore case; the ajax header makes the answer a fragment without an html
            // element.
            string found = admin.Get("/Admin/Info?searchString=" + name.ToUpper(), true);
            Assert.DoesNotContain("<html", found);
            Assert.Contains("/Admin/Info/Details/" + id, found);
            foreach (string sort in new[] { "", "Date+desc", "Date" })
            {
                string sorted = admin.Get("/Admin/Info?searchString=" + name + "&sortOrder=" + sort);
                Assert.Contains("/Admin/Info/Details/" + earlier, sorted);
                // With no sort or Date desc the later item comes first; only with Date does the
                // earlier one come first.
                Assert.Equal(sort != "Date", sorted.IndexOf("/Details/" + id) < sorted.IndexOf("/Details/" + earlier));
            }
            Assert.Contains("后台" + name, admin.Get("/Admin/Info/Details/" + id));

            string form = admin.Get("/Admin/Info/Edit/" + id);
            string[] fields = { "InformationID", "PictureShow", "Other", "OriginalPrice", "Discount", "PresentPrice", "ShopUrl", "Addres", "InfoType", "Status", "PublishDate", "ItemDeitalID" };
            // Every field read back from the edit form is flattened into name, value pairs,
            // followed by a new Title and the member's key as PublishID.
            var post = fields.SelectMany(f => new[] { f, Browser.Field(form, f) }).Concat(new[] { "Title", "改过" + name, "PublishID", UserId(member) });
            admin.Post("/Admin/Info/Edit/" + id, post.ToArray());
            string details = new Browser().Get("/Home/ProductDetails/" + id);
            Assert.Contains("<h2>改过" + name + "</h2>", details);
            // The big picture still showing on the public page proves the admin edit kept the
            // item's pictures, and the next check proves the member still owns it.
            Assert.Contains("/Content/upload/big/" + picture, details);
            Assert.Contains("/PublishInfo/WebShopEdit/" + id, member.Get("/PublishInfo/MyHome"));

            // The GET of Delete only asks for confirmation, naming the edited title; the POST then
            // removes the item.
            Assert.Contains("确定删除“改过" + name + "”", admin.Get("/Admin/Info/Delete/" + id));
            admin.Post("/Admin/Info/Delete/" + id);
            Assert.DoesNotContain(id, admin.Get("/Admin/Info?searchString=" + name));
        }

        [Fact]
        public void UsersAreListedByNameOrDateShownEditedAndDeleted()
        {
            string name = Browser.NewName("u");
            Assert.Contains("个人</option>", admin.Get("/Admin/UserInfo/Create"));
            // The new user gets the password pw1234, which the edit below changes to pw5678.
            admin.Post("/Admin/UserInfo/Create", "UserName", name, "UserPwd", "pw1234", "ConfirmPassword", "pw1234", "NickName", "管理员建", "Email", name + "@example.com", "UserType", PersonType, "UserStatus", "0");
            string newest = admin.Get("/Admin/UserInfo?sortOrder=Date+desc");
            Assert.Contains("<td>" + name + "</td>", newest);
            // The page sorted by Name desc, even on page 2, still offers the link for sorting by
            // Date.
            Assert.Contains("sortOrder=Date", admin.Get("/Admin/UserInfo?sortOrder=Name+desc&page=2"));
            string id = IdAfter(newest, name, "Details");

            string details = admin.Get("/Admin/UserInfo/Details/" + id);
            Assert.Contains("用户类别：</label>个人", details);
            Assert.Contains("密码：</label>pw1234", details);

            string form = admin.Get("/Admin/UserInfo/Edit/" + id);
            // The edit form comes back with ConfirmPassword filled with the stored password.
            Assert.Equal("pw1234", Browser.Field(form, "ConfirmPassword"));
            admin.Post("/Admin/UserInfo/Edit/" + id, "UserID", id, "RegistrDate", Browser.Field(form, "RegistrDate"), "UserName", name, "UserPwd", "pw5678", "ConfirmPassword", "pw5678",
                "NickName", "改过", "Email", name + "@example.com", "UserType", PersonType, "UserStatus", "0");
            Assert.Contains("昵称：</label>改过", admin.Get("/Admin/UserInfo/Details/" + id));
            // Logs on with the changed password; this step fails only on a non-success status.
            new Browser().LogOn(name, "pw5678");

            var stranger = new System.Net.WebClient();
            // WebClient throws WebException on an error status, so both a GET and a token-less
            // POST from a client without cookies must be refused, and the user stays listed.
            Assert.Throws<System.Net.WebException>(() => stranger.DownloadString(Browser.Root + "/Admin/UserInfo/Delete/" + id));
            Assert.Throws<System.Net.WebException>(() => stranger.UploadString(Browser.Root + "/Admin/UserInfo/Delete/" + id, ""));
            Assert.Contains(name, admin.Get("/Admin/UserInfo?sortOrder=Date+desc"));
            // The token comes from the list page read earlier in this same session.
            admin.Post("/Admin/UserInfo/Delete/" + id, "__RequestVerificationToken", Browser.Field(newest, "__RequestVerificationToken"));
            Assert.DoesNotContain(name, admin.Get("/Admin/UserInfo?sortOrder=Date+desc"));
        }

        [Fact]
        public void AnEmptyRequiredFieldComesBackToTheFormWithItsMessage()
        {
            string name;
            string userId = UserId(Browser.Member(out name));
            // An empty content returns the form itself rather than redirecting, with the required
            // message, and the person list keeps the posted member selected.
            string announcement = admin.Post("/Admin/AnnouncementInfo/Create", "ItemID", PersonType, "AnnouncementContent", "", "CreatePersonID", userId);
            Assert.Contains("The 公告内容： field is required.", announcement);
            Assert.Contains("<option selected=\"selected\" value=\"" + userId + "\">", announcement);

            string user = admin.Post("/Admin/UserInfo/Create", "UserName", "", "UserPwd", "pw1234", "ConfirmPassword", "pw1234", "NickName", "n", "Email", "e@example.com", "UserType", PersonType);
            Assert.Contains("The 用户名： field is required.", user);
            Assert.Contains("个人</option>", user);

            // Only three fields are posted, so both the empty title and the absent original price
            // are reported.
            string info = admin.Post("/Admin/Info/Create", "InformationID", "x", "Title", "", "PublishID", userId);
            Assert.Contains("The 标题 field is required.", info);
            Assert.Contains("The 原价 field is required.", info);

            // Only the validation message on the returned page is checked for this fixed
            // dictionary key.
            string dict = admin.Post("/Admin/Dict/Edit/7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21", "ItemID", "7E4D2F90-1B6A-4C3E-8D57-A9F03C6B2E21", "ItemName", "");
            Assert.Contains("The 字典名称： field is required.", dict);
        }
    }
}
