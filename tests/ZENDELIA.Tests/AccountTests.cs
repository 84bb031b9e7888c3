/*
 * Runs the account pages end to end through Browser and checks the text of the pages and mails
 * they produce. Each test uses fresh names from Browser.NewName, so reruns do not collide with
 * members that already exist.
 */
using System.IO;
using Xunit;

namespace ZENDELIA.Tests
{
    public class AccountTests
    {
        [Fact]
        public void SignUpSendsTheActivationMail()
        {
            string name = Browser.NewName("s");
            string page = new Browser().SignUp(name, "secret1", name + "@example.com");
            Assert.Contains("激活邮件已发往 " + name + "@example.com", page);
            string mail = Browser.MailTo(name + "@example.com");
            Assert.Contains("昵称" + name + "，您好", mail);
            // Both ids are 36-character Guid strings, and the & appears HTML-encoded as &amp;
            // inside the mail body.
            Assert.Matches(@"/Account/Activate\?userId=[\w-]{36}&amp;activateId=[\w-]{36}", mail);

            string template = Path.Combine(Browser.WebDir, "Content/mailTemplate.htm");
            // Moving the mail template away makes sending fail, which exercises the controller's
            // "mail not sent" message.
            File.Move(template, template + ".off");
            try
            {
                string unsent = Browser.NewName("s");
                Assert.Contains("激活邮件未能发出", new Browser().SignUp(unsent, "secret1", unsent + "@example.com"));
                // The failed send must leave no entry for this address in the mail log.
                Assert.DoesNotContain(unsent + "@example.com", File.ReadAllText(Path.Combine(Browser.RepoDir, "run/mail.log")));
            }
            finally
            {
                // The template is restored in finally so that an assertion failure does not leave
                // later tests without it.
                File.Move(template + ".off", template);
            }
        }

        [Fact]
        public void ActivationUnfreezesTheMemberOnlyWithTheRightCode()
        {
            var browser = new Browser();
            string name = Browser.NewName("a");
            browser.SignUp(name, "secret1", name + "@example.com");
            // The userId is taken from the activation link, but a wrong activateId is sent with
            // it.
            string userId = System.Text.RegularExpressions.Regex.Match(Browser.MailTo(name + "@example.com"), @"userId=([\w-]+)").Groups[1].Value;

            Assert.Contains("激活码不正确", browser.Get("/Account/Activate?userId=" + userId + "&activateId=wrong"));
            // The member is still frozen after the wrong code, so logging on gets the
            // unactivated-account message.
            Assert.Contains("账号尚未激活", browser.LogOn(name, "secret1"));

            Assert.Contains("账号已激活", browser.Activate(name + "@example.com"));
            browser.LogOn(name, "secret1");
            // After a successful logon without a returnUrl, the site redirects to Home/Index at
            // "/".
            Assert.Equal("/", browser.LastUrl.AbsolutePath);
        }

        [Fact]
        public void LogOnReturnsToTheAskedPageAndLogOffSignsOut()
        {
            string name;
            var browser = Browser.Member(out name);
            browser.Get("/Account/LogOff");

            browser.Get("/Home/SelectType");
            // A page that requires sign-in redirects an anonymous user to LogOn, with the return
            // address in the query string.
            Assert.Equal("/Account/LogOn", browser.LastUrl.AbsolutePath);
            // Posting the logon form with that same query string brings the user back to the page
            // that asked for sign-in.
            Assert.Contains(name, browser.Post("/Account/LogOn" + browser.LastUrl.Query, "userName", name, "password", "secret1", "rememberMe", "false"));
            Assert.Equal("/Home/SelectType", browser.LastUrl.AbsolutePath);

            // After LogOff, the member's name no longer appears on the page.
            Assert.DoesNotContain(name, browser.Get("/Account/LogOff"));
            browser.Get("/Home/SelectType");
            Assert.Equal("/Account/LogOn", browser.LastUrl.AbsolutePath);
        }

        [Fact]
        public void ChangePasswordReplacesTheOldOne()
        {
            string name;
            var browser = Browser.Member(out name);
            // A wrong current password is refused with the combined message, and the stored
            // password stays as it was.
            Assert.Contains("当前密码不正确", browser.Post("/Account/ChangePassword", "oldPassword", "wrong1", "newPassword", "secret2", "confirmPassword", "secret2"));
            Assert.Contains("密码已修改", browser.Post("/Account/ChangePassword", "oldPassword", "secret1", "newPassword", "secret2", "confirmPassword", "secret2"));
            browser.Get("/Account/LogOff");

            // After the change, the old password no longer signs in.
            Assert.Contains("用户名或密码不正确", browser.LogOn(name, "secret1"));
            browser.LogOn(name, "secret2");
            Assert.Equal("/", browser.LastUrl.AbsolutePath);
        }

        [Fact]
        public void SignUpRefusesATakenNameOrAddressAndBadForms()
        {
            var browser = new Browser();
            string name = Browser.NewName("r");
            browser.SignUp(name, "secret1", name + "@example.com");

            Assert.Contains("该用户名已被注册", browser.SignUp(name, "secret1", name + "x@example.com"));
            Assert.Contains("该邮箱已被注册", browser.SignUp(name + "x", "secret1", name + "@example.com"));
            // Mismatched passwords are caught by model validation before any account is created.
            Assert.Contains("两次输入密码不一致", browser.Post("/Account/Register", "UserName", name + "y", "UserPwd", "secret1", "ConfirmPassword", "secret9", "NickName", "n", "Email", name + "y@example.com"));
            // "123" is shorter than the six-character minimum, so the page shows the status name
            // InvalidPassword.
            Assert.Contains("InvalidPassword", browser.SignUp(name + "z", "123", name + "z@example.com"));
        }
    }
}
