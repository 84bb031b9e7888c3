/*
 * Gives each test a cookie-keeping HTTP client for the site running locally, with helpers for form
 * posts, multipart uploads, reading form fields from pages, and reading sent mail from the SMTP
 * sink's log. Send fails the test on any non-success status, so callers get only the body, and
 * LastUrl records where redirects ended so tests can read ids and result pages. Member chains
 * SignUp, Activate and LogOn, and needs the activation mail to be in run/mail.log before it is
 * read. The assembly attribute turns off parallel runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ZENDELIA.Tests
{
    /// <summary>
    /// A browser session (cookies, redirects followed) against the site that scripts/start.sh runs.
    /// </summary>
    public class Browser
    {
        public const string Root = "http://127.0.0.1:8080";
        /// <summary>
        /// Goes five folders up from the test assembly's folder to reach the repository root, which
        /// RepoDir, WebDir and MailTo all rely on.
        /// </summary>
        public static readonly string RepoDir = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../.."));
        public static readonly string WebDir = Path.Combine(RepoDir, "003_ZENDELIAWeb/src");

        /// <summary>
        /// HttpClientHandler follows redirects by default and keeps cookies in the container, so a
        /// logged-on session lasts as long as this object.
        /// </summary>
        private readonly HttpClient client = new HttpClient(new HttpClientHandler { CookieContainer = new CookieContainer() });

        public Uri LastUrl { get; private set; }

        public string Get(string path, bool ajax = false)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, Root + path);
            if (ajax)
            {
                // This header marks the request as ajax; tests then expect a partial page without
                // an html element.
                request.Headers.Add("X-Requested-With", "XMLHttpRequest");
            }
            return Send(request);
        }

        /// <summary>Posts a form: name, value, name, value…</summary>
        public string Post(string path, params string[] fields)
        {
            // Makes fields.Length / 2 pairs from alternating names and values; an odd trailing
            // name is dropped, so ("a","1","b") posts only a=1.
            var pairs = Enumerable.Range(0, fields.Length / 2).Select(i => new System.Collections.Generic.KeyValuePair<string, string>(fields[2 * i], fields[2 * i + 1]));
            return Send(new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = new FormUrlEncodedContent(pairs) });
        }

        /// <summary>Posts a multipart form with one file.</summary>
        public string Upload(string path, string fileField, string fileName, byte[] data, params string[] fields)
        {
            var content = new MultipartFormDataContent();
            // Text fields go in before the file; an odd count of fields throws at fields[i + 1].
            for (int i = 0; i < fields.Length; i += 2)
            {
                content.Add(new StringContent(fields[i + 1]), fields[i]);
            }
            content.Add(new ByteArrayContent(data), fileField, fileName);
            return Send(new HttpRequestMessage(HttpMethod.Post, Root + path) { Content = content });
        }

        private string Send(HttpRequestMessage request)
        {
            HttpResponseMessage response = client.SendAsync(request).Result;
            // After redirects the response's RequestMessage holds the last request, so LastUrl is
            // the final page's address.
            LastUrl = response.RequestMessage.RequestUri;
            string body = response.Content.ReadAsStringAsync().Result;
            // The failure message carries the URL, the status code and at most the first 1500
            // characters of the body.
            Assert.True(response.IsSuccessStatusCode, request.RequestUri + " answered " + (int)response.StatusCode + "\n" + body.Substring(0, Math.Min(body.Length, 1500)));
            return body;
        }

        /// <summary>The body of the newest mail to this address in the SMTP sink's log, quoted-printable decoded.</summary>
        public static string MailTo(string email)
        {
            string log = File.ReadAllText(Path.Combine(RepoDir, "run/mail.log"));
            // The log is cut at each "MESSAGE FOLLOWS" marker, and the last part with a matching
            // To line is used; Last throws if there is none.
            string message = log.Split(new[] { "MESSAGE FOLLOWS" }, StringSplitOptions.None).Last(m => m.Contains("b'To: " + email + "'"));
            // Each logged line looks like b'…'. A line ending in = is a soft break and joins the
            // next one without the =, and any other line gets a newline, so "ab=" then "cd" gives
            // "abcd\n".
            string body = string.Concat(Regex.Matches(message, @"^b'(.*)'$", RegexOptions.Multiline).Cast<Match>().Select(m => m.Groups[1].Value.EndsWith("=") ? m.Groups[1].Value.TrimEnd('=') : m.Groups[1].Value + "\n"));
            // Each =XX pair with upper-case hex becomes one char, each char is cast to a byte, and
            // the bytes are read as gb2312; "=41" becomes the single byte 0x41.
            byte[] bytes = Regex.Replace(body, "=([0-9A-F]{2})", m => ((char)Convert.ToByte(m.Groups[1].Value, 16)).ToString()).Select(c => (byte)c).ToArray();
            return Encoding.GetEncoding("gb2312").GetString(bytes);
        }

        /// <summary>The value of a form's input, as the browser would post it.</summary>
        public static string Field(string page, string name)
        {
            // The input's attributes must appear in the order name, type, value. An input that is
            // not found gives an empty string, and HtmlDecode turns entities such as &amp; back
            // into characters.
            return System.Web.HttpUtility.HtmlDecode(Regex.Match(page, "name=\"" + name + "\" type=\"\\w+\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        public static string NewName(string prefix)
        {
            // Adds the first eight lower-case hex digits of a new GUID, so NewName("u") gives a
            // name like "u" followed by eight hex digits.
            return prefix + Guid.NewGuid().ToString("N").Substring(0, 8);
        }

        public string SignUp(string userName, string password, string email)
        {
            return Post("/Account/Register", "UserName", userName, "UserPwd", password, "ConfirmPassword", password,
                "NickName", "昵称" + userName, "Email", email, "Tel", "13800000000", "IM", "", "UserType", "C862523F-1034-4473-B306-3B3EDB876F77");
        }

        /// <summary>Follows the activation link of the newest mail to this address.</summary>
        public string Activate(string email)
        {
            // The mail writes &amp; between the two query parameters; the link is rebuilt with a
            // plain & before it is fetched.
            Match link = Regex.Match(MailTo(email), @"http://127\.0\.0\.1:8080(/Account/Activate\?userId=[\w-]+)&amp;(activateId=[\w-]+)");
            Assert.True(link.Success, "no activation link in the mail to " + email);
            return Get(link.Groups[1].Value + "&" + link.Groups[2].Value);
        }

        public string LogOn(string userName, string password)
        {
            return Post("/Account/LogOn", "userName", userName, "password", password, "rememberMe", "false");
        }

        /// <summary>A real JPEG file of one colour.</summary>
        public static byte[] Jpeg(int width, int height)
        {
            using (var bitmap = new System.Drawing.Bitmap(width, height))
            using (var stream = new MemoryStream())
            {
                // Fills the whole bitmap with one colour before encoding it as JPEG.
                System.Drawing.Graphics.FromImage(bitmap).Clear(System.Drawing.Color.SteelBlue);
                bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }

        /// <summary>A new member, signed up, activated and logged on.</summary>
        public static Browser Member(out string userName)
        {
            var browser = new Browser();
            userName = NewName("m");
            browser.SignUp(userName, "secret1", userName + "@example.com");
            browser.Activate(userName + "@example.com");
            browser.LogOn(userName, "secret1");
            return browser;
        }
    }
}
