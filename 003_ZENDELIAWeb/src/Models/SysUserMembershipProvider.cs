/*
 * Implements a membership provider over the SysUserInfo table. Each call opens and disposes its
 * own KXCXWDBContext, so nothing is shared between calls. Names and passwords are matched by a
 * database query. UserStatus 1 means frozen: ValidateUser refuses such members, and
 * ToMembershipUser reports them as unapproved and locked out. CreateUser, ChangePassword and
 * ToMembershipUser enforce the six-character minimum and the status meanings for
 * AccountMembershipService.
 */
using System;
using System.Linq;
using System.Web.Security;
using zendelia.Data;
using zendelia.Data.Entities;

namespace ZENDELIA.Web.Models
{
    /// <summary>
    /// 会员提供程序：会员即 SysUserInfo 表中的用户，密码按原样保存和比较(后台用户页面以明文显示密码)。
    /// UserStatus 为 1(已冻结)的会员不能登录。
    /// Entity Framework validates ConfirmPassword against UserPwd on every save of a SysUserInfo, and
    /// it is never stored: each save here sets it first.
    /// </summary>
    public class SysUserMembershipProvider : MembershipProvider
    {
        public override int MinRequiredPasswordLength
        {
            // Both CreateUser and ChangePassword enforce this minimum; "123" has three characters
            // and is refused.
            get { return 6; }
        }

        public override MembershipUser GetUser(string username, bool userIsOnline)
        {
            using (var db = new KXCXWDBContext())
            {
                // FirstOrDefault returns null for an unknown name, and ToMembershipUser passes
                // that null on.
                return ToMembershipUser(db.SysUserInfoes.FirstOrDefault(u => u.UserName == username));
            }
        }

        public override MembershipUser GetUser(object providerUserKey, bool userIsOnline)
        {
            // providerUserKey must be non-null; its string form is compared with UserID.
            string userId = providerUserKey.ToString();
            using (var db = new KXCXWDBContext())
            {
                return ToMembershipUser(db.SysUserInfoes.FirstOrDefault(u => u.UserID == userId));
            }
        }

        public override bool ValidateUser(string username, string password)
        {
            using (var db = new KXCXWDBContext())
            {
                // A null UserStatus counts as 0, so only the value 1 blocks sign-in; status 2, for
                // example, still passes.
                return db.SysUserInfoes.Any(u => u.UserName == username && u.UserPwd == password && (u.UserStatus ?? 0) != 1);
            }
        }

        /// <summary>
        /// passwordAnswer carries the activation code; a member that is not approved is stored frozen.
        /// Taken names and e-mail addresses are refused by the caller (AccountRepositories).
        /// </summary>
        public override MembershipUser CreateUser(string username, string password, string email, string passwordQuestion, string passwordAnswer, bool isApproved, object providerUserKey, out MembershipCreateStatus status)
        {
            // Rejection happens before any row is written, and the status reaches the controller
            // as InvalidPassword.
            if (password == null || password.Length < MinRequiredPasswordLength)
            {
                status = MembershipCreateStatus.InvalidPassword;
                return null;
            }
            using (var db = new KXCXWDBContext())
            {
                db.SysUserInfoes.Add(new SysUserInfo
                {
                    UserID = providerUserKey == null ? Guid.NewGuid().ToString() : providerUserKey.ToString(),
                    UserName = username,
                    UserPwd = password,
                    ConfirmPassword = password,
                    NickName = username,
                    Email = email,
                    VerificationCode = passwordAnswer,
                    UserStatus = isApproved ? 0 : 1,
                    RegistrDate = DateTime.Now
                });
                db.SaveChanges();
            }
            status = MembershipCreateStatus.Success;
            // The member is read back through a fresh context, since the one used for the insert
            // has already been disposed.
            return GetUser(username, false);
        }

        public override bool ChangePassword(string username, string oldPassword, string newPassword)
        {
            using (var db = new KXCXWDBContext())
            {
                // Matching name and old password together means a wrong old password yields null,
                // the same as an unknown name.
                SysUserInfo user = db.SysUserInfoes.FirstOrDefault(u => u.UserName == username && u.UserPwd == oldPassword);
                // The length check runs only after the lookup, and every failure returns false
                // without saving.
                if (user == null || newPassword == null || newPassword.Length < MinRequiredPasswordLength)
                {
                    return false;
                }
                user.UserPwd = newPassword;
                // ConfirmPassword is set alongside UserPwd so the save passes validation.
                user.ConfirmPassword = newPassword;
                db.SaveChanges();
                return true;
            }
        }

        private MembershipUser ToMembershipUser(SysUserInfo user)
        {
            if (user == null)
            {
                return null;
            }
            // isApproved and isLockedOut are opposites of status 1; a null status gives approved
            // and not locked, because the lifted comparison with null is false. A missing
            // RegistrDate becomes DateTime.MinValue, and the activity dates are always MinValue.
            return new MembershipUser(Name, user.UserName, user.UserID, user.Email, null, null, user.UserStatus != 1, user.UserStatus == 1,
                user.RegistrDate ?? DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue, DateTime.MinValue);
        }

        #region 未使用的成员
        /// <summary>
        /// Each member from here on throws NotSupportedException; only the members above serve
        /// requests.
        /// </summary>
        public override string ApplicationName { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
        public override bool EnablePasswordReset { get { throw new NotSupportedException(); } }
        public override bool EnablePasswordRetrieval { get { throw new NotSupportedException(); } }
        public override int MaxInvalidPasswordAttempts { get { throw new NotSupportedException(); } }
        public override int MinRequiredNonAlphanumericCharacters { get { throw new NotSupportedException(); } }
        public override int PasswordAttemptWindow { get { throw new NotSupportedException(); } }
        public override MembershipPasswordFormat PasswordFormat { get { throw new NotSupportedException(); } }
        public override string PasswordStrengthRegularExpression { get { throw new NotSupportedException(); } }
        public override bool RequiresQuestionAndAnswer { get { throw new NotSupportedException(); } }
        public override bool RequiresUniqueEmail { get { throw new NotSupportedException(); } }
        public override bool ChangePasswordQuestionAndAnswer(string username, string password, string newPasswordQuestion, string newPasswordAnswer) { throw new NotSupportedException(); }
        public override bool DeleteUser(string username, bool deleteAllRelatedData) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByEmail(string emailToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection FindUsersByName(string usernameToMatch, int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override MembershipUserCollection GetAllUsers(int pageIndex, int pageSize, out int totalRecords) { throw new NotSupportedException(); }
        public override int GetNumberOfUsersOnline() { throw new NotSupportedException(); }
        public override string GetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override string GetUserNameByEmail(string email) { throw new NotSupportedException(); }
        public override string ResetPassword(string username, string answer) { throw new NotSupportedException(); }
        public override bool UnlockUser(string userName) { throw new NotSupportedException(); }
        public override void UpdateUser(MembershipUser user) { throw new NotSupportedException(); }
        #endregion
    }
}
