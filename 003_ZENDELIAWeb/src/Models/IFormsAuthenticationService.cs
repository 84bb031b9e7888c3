/*
 * Declares sign-in with optional persistent cookie, and sign-out, for forms authentication.
 */
namespace ZENDELIA.Web.Models
{
    public interface IFormsAuthenticationService
    {
        void SignIn(string userName, bool createPersistentCookie);
        void SignOut();
    }
}
