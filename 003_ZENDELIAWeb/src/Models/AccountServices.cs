/*
 * Wraps the membership provider and forms authentication behind the interfaces AccountController
 * uses.
 */
using System.Web.Security;

namespace ZENDELIA.Web.Models
{
    /// <summary>
    /// IMembershipService over the default membership provider (SysUserMembershipProvider in Web.config).
    /// </summary>
    public class AccountMembershipService : IMembershipService
    {
        /// <summary>
        /// The provider is read once, when the service is created, and every member below forwards
        /// to it.
        /// </summary>
        private readonly MembershipProvider provider = Membership.Provider;

        public int MinPasswordLength
        {
            get { return provider.MinRequiredPasswordLength; }
        }

        public bool ValidateUser(string userName, string password)
        {
            return provider.ValidateUser(userName, password);
        }

        /// <summary>
        /// The member is created frozen, holding the verification code that activates it.
        /// </summary>
        public MembershipCreateStatus CreateUser(string userName, string password, string email, string verificationCode)
        {
            // CreateUser passes no question, puts the verification code in the answer argument,
            // sets isApproved to false so the member starts frozen, and passes a null key so the
            // provider generates a Guid.
            MembershipCreateStatus status;
            provider.CreateUser(userName, password, email, null, verificationCode, false, null, out status);
            return status;
        }

        public bool ChangePassword(string userName, string oldPassword, string newPassword)
        {
            return provider.ChangePassword(userName, oldPassword, newPassword);
        }
    }

    public class FormsAuthenticationService : IFormsAuthenticationService
    {
        public void SignIn(string userName, bool createPersistentCookie)
        {
            // The cookie carries the user name, which later reaches controllers as
            // User.Identity.Name.
            FormsAuthentication.SetAuthCookie(userName, createPersistentCookie);
        }

        public void SignOut()
        {
            FormsAuthentication.SignOut();
        }
    }
}
