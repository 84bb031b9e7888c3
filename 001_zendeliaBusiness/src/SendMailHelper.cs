/*
 * Sends an HTML account-activation email. SendMail packs the HTML-encoded nickname, user id and
 * activation id into an anonymous object, and GetTemplateHtmlString merges that object into a
 * Velocity template file from the site's Content folder. The merged text is then sent over SMTP.
 * The template reaches the object only under the context key passed as NameSpace, here
 * "TemplatePage". Both methods report failure through their return value rather than by throwing.
 */
using System;
using System.Collections;
using System.Text;
using System.Web;
using NVelocity.Context;
using NVelocity;
using NVelocity.App;
using System.Net.Mail;
using System.Net;
using System.IO;

namespace zendelia.Business
{
    public static class SendMailHelper
    {
        /// <summary>
        /// 发送邮件:发送注册激活邮件到用户的邮箱
        /// </summary>
        public static bool SendMail(string mialAddress,string userId,string activateId, string NickName)
        {
            // Only the nickname is HTML-encoded; userId and activateId go into the template
            // unchanged.
            var t = new
            {
                 NickName = HttpUtility.HtmlEncode(NickName),
                userId = userId,
                activateId= activateId
            };
           // An empty base path is not checked here; if the template engine fails, the result is
           // "" and no mail is sent.
           string mailBody=GetTemplateHtmlString(HttpContext.Current.Server.MapPath("~/Content/"), "mailTemplate.htm", t, "TemplatePage");
            if (mailBody == "") return false;
            try
            {


                MailMessage message = new MailMessage("mailer@mail.example", mialAddress ); 
                message.Subject = "示例网站注册激活邮件";
                message.Body = mailBody;
                // Subject and body both use gb2312, so the Chinese subject and template text are
                // sent in that charset.
                message.SubjectEncoding = System.Text.Encoding.GetEncoding("gb2312");
                message.BodyEncoding = System.Text.Encoding.GetEncoding("gb2312");
                message.IsBodyHtml = true;
                message.Priority = System.Net.Mail.MailPriority.High;
                SmtpClient smtpClient = new SmtpClient(); // host, port and enableSsl: system.net/mailSettings in Web.config
                // Turning off default credentials makes the client log in with the explicit
                // account below rather than the process identity.
                smtpClient.UseDefaultCredentials = false;
                smtpClient.Credentials = new System.Net.NetworkCredential("SMTP_USER_PLACEHOLDER", "SMTP_PASSWORD_PLACEHOLDER");
                smtpClient.DeliveryMethod = SmtpDeliveryMethod.Network;
                smtpClient.Send(message);
                message.Dispose();
                return true;
            }
            catch (System.Exception ex)
            {
                // Failures while building, encoding or sending all return false, so callers cannot
                // tell the causes apart.
                return false;
            }


        }
        /// <summary>
        /// 将网页模板同velocity templateEngine引擎结合,得到完整的Html.模板文件相关
        /// </summary>
        public static string GetTemplateHtmlString(string TempPath, string FileName, object templatePage, string NameSpace)
        {
            try
            {
                VelocityEngine velocity = new VelocityEngine();
                //指定要使用的加载器为文件加载器
                velocity.SetProperty("resource.loader", "file");
                //指定文件加载的位置
                velocity.SetProperty("file.resource.loader.path", TempPath);
                // Init runs after both SetProperty calls, so the file loader reads templates from
                // TempPath.
                velocity.Init();
                //获以前台传过来的Action定义为Hashtable
                Hashtable ht = new Hashtable();
                // Each call builds a new one-entry table, so a render sees only this object.
                ht.Add(NameSpace, templatePage);
                //把数据填入上下文
                VelocityContext context = new VelocityContext(ht);
                //从文件中读取模板
                Template t = velocity.GetTemplate(FileName);
                //用一个StringWriter做为Merge后的Writer
                System.IO.StringWriter strWriter = new System.IO.StringWriter();
                t.Merge(context, strWriter);
                return strWriter.GetStringBuilder().ToString();
            }
            catch (System.Exception ex)
            { return ""; }
        }

    }
}
