/*
 * Declares account operations: the minimum password length, credential checks, creating a user
 * with an email and verification code, and password changes.
 */
using System.Web.Security;

namespace ZENDELIA.Web.Models
{
    public interface IMembershipService
    {
        int MinPasswordLength { get; }
       
        bool ValidateUser(string userName, string password);
        MembershipCreateStatus CreateUser(string userName, string password, string email,string verificationCode);
        bool ChangePassword(string userName, string oldPassword, string newPassword);
    }
}
