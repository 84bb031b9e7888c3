/*
 * Handles member sign-in, sign-out, registration with e-mail activation, and password changes.
 * Registration creates the member frozen through IMembershipService, then fills in the remaining
 * profile fields through this controller's own KXCXWDBContext and mails the activation code.
 * Activate compares that code and unfreezes the member. LogOn then succeeds only for members who
 * are not frozen. The context lives as long as the controller and is released in Dispose.
 */
using System;
using System.Linq;
using System.Web.Mvc;
using System.Web.Security;
using zendelia.Business;
using zendelia.Data;
using zendelia.Data.Common;
using zendelia.Data.Entities;
using ZENDELIA.Web.Models;

namespace ZENDELIA.Web.Controllers
{
    public class AccountController : Controller
    {
        /// <summary>
        /// The services are created directly for each controller instance and rely on the
        /// membership provider configured for the site.
        /// </summary>
        private IFormsAuthenticationService FormsService = new FormsAuthenticationService();
        private IMembershipService MembershipService = new AccountMembershipService();
        private KXCXWDBContext db = new KXCXWDBContext();

        public ActionResult LogOn()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(string userName, string password, bool rememberMe, string returnUrl)
        {
            // ValidateUser also fails for frozen members, so the single error message below covers
            // wrong credentials and unactivated accounts alike.
            if (MembershipService.ValidateUser(userName, password))
            {
                FormsService.SignIn(userName, rememberMe);
                // Only a local returnUrl is followed; an empty or off-site value sends the user to
                // Home/Index.
                if (Url.IsLocalUrl(returnUrl))
                {
                    return Redirect(returnUrl);
                }
                return RedirectToAction("Index", "Home");
            }
            ModelState.AddModelError("", "用户名或密码不正确，或账号尚未激活。");
            return View();
        }

        public ActionResult LogOff()
        {
            FormsService.SignOut();
            return RedirectToAction("Index", "Home");
        }

        public ActionResult Register()
        {
            return RegisterView(null);
        }

        /// <summary>
        /// 注册：会员创建后处于冻结状态，激活邮件中的链接(Activate)解冻
        /// </summary>
        [HttpPost]
        public ActionResult Register(SysUserInfo model)
        {
            // Checks for a taken name or address are made here rather than in the provider, and
            // they add their errors to the model's own validation errors.
            AccountRepositories account = new AccountRepositories();
            if (account.ValidLoginNameIsAlreadyExists(model.UserName))
            {
                ModelState.AddModelError("UserName", "该用户名已被注册。");
            }
            if (account.ValidEmailAddressIsAlreadyExists(model.Email))
            {
                ModelState.AddModelError("Email", "该邮箱已被注册。");
            }
            if (ModelState.IsValid)
            {
                // The same Guid is stored as the member's VerificationCode and sent in the mail,
                // so Activate can compare them.
                string activateId = Guid.NewGuid().ToString();
                MembershipCreateStatus status = MembershipService.CreateUser(model.UserName, model.UserPwd, model.Email, activateId);
                if (status == MembershipCreateStatus.Success)
                {
                    // The provider saved through its own context, so the new row is loaded here by
                    // UserName to add the fields CreateUser does not take.
                    SysUserInfo user = db.SysUserInfoes.First(u => u.UserName == model.UserName);
                    user.NickName = model.NickName;
                    user.Tel = model.Tel;
                    user.IM = model.IM;
                    user.UserType = model.UserType;
                    // ConfirmPassword is not stored, so it must be set again before this save or
                    // validation of the reloaded user fails.
                    user.ConfirmPassword = user.UserPwd;
                    db.SaveChanges();
                    // A mail failure does not undo the registration; the member stays frozen and
                    // only the message changes.
                    ViewBag.Message = SendMailHelper.SendMail(user.Email, user.UserID, activateId, user.NickName)
                        ? "注册成功，激活邮件已发往 " + user.Email + "，请点击邮件中的链接激活账号。"
                        : "注册成功，但激活邮件未能发出，请联系管理员。";
                    return View("Message");
                }
                // The status enum is printed by name, for example "注册失败：InvalidPassword" for a
                // password under six characters.
                ModelState.AddModelError("", "注册失败：" + status);
            }
            return RegisterView(model);
        }

        /// <summary>
        /// Used for both the empty form and a redisplayed one, so the user type list and minimum
        /// password length are rebuilt on every render.
        /// </summary>
        private ActionResult RegisterView(SysUserInfo model)
        {
            ViewBag.UserType = new SelectList(new CommonRepositories().getTypeListByIdForDropDownList(DataConstants.UserTypeItemID), "Id", "Name", "C862523F-1034-4473-B306-3B3EDB876F77");
            ViewBag.PasswordLength = MembershipService.MinPasswordLength;
            return View("Register", model);
        }

        public ActionResult Activate(string userId, string activateId)
        {
            // Find returns null for an unknown userId, and that case gets the same "wrong code"
            // message as a mismatched code.
            SysUserInfo user = db.SysUserInfoes.Find(userId);
            if (user != null && user.VerificationCode == activateId)
            {
                // Status 0 clears the frozen value 1 that ValidateUser refuses; a wrong code
                // changes nothing.
                user.UserStatus = 0;
                user.ConfirmPassword = user.UserPwd;
                db.SaveChanges();
                ViewBag.Message = "账号已激活，请登录。";
            }
            else
            {
                ViewBag.Message = "激活码不正确，账号未激活。";
            }
            return View("Message");
        }

        [Authorize]
        public ActionResult ChangePassword()
        {
            ViewBag.PasswordLength = MembershipService.MinPasswordLength;
            return View();
        }

        [Authorize]
        [HttpPost]
        public ActionResult ChangePassword(string oldPassword, string newPassword, string confirmPassword)
        {
            // The mismatch is checked first, so the provider is not called when the two new
            // passwords differ.
            if (newPassword != confirmPassword)
            {
                ModelState.AddModelError("", "两次输入密码不一致.");
            }
            else if (MembershipService.ChangePassword(User.Identity.Name, oldPassword, newPassword))
            {
                ViewBag.Message = "密码已修改。";
                return View("Message");
            }
            else
            {
                // The provider returns false both for a wrong current password and for a new one
                // that is too short, so this message names both causes.
                ModelState.AddModelError("", "当前密码不正确，或新密码太短。");
            }
            ViewBag.PasswordLength = MembershipService.MinPasswordLength;
            return View();
        }

        /// <summary>
        /// The controller owns db, so it is disposed together with the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
