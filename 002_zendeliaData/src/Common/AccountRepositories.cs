/*
 * Checks whether a user name or an email address is already taken, using a database context that
 * each instance creates and keeps for its lifetime. Both checks count matching user rows and
 * report true when there is at least one.
 */
using zendelia.Data.Entities;
using System.Linq;
 
namespace zendelia.Data.Common
{
    /// <summary>
    /// 账号管理
    /// </summary>
    public class AccountRepositories
    {

       KXCXWDBContext db = new KXCXWDBContext();
       /// <summary>
       /// 验证登陆用户名是否已存在
       /// </summary>
       /// <param name="LoginName">登陆名</param>
       /// <returns>如果已存在返回true，不存在返回false</returns>
       public bool ValidLoginNameIsAlreadyExists(string LoginName)
       {
           // ToList loads every matching row before counting, so the count is taken in memory
           // rather than by the database.
           int total = db.SysUserInfoes.Where(q => q.UserName == LoginName).ToList().Count;
           return total > 0;
       }
       /// <summary>
       /// 验证邮箱地址是否已存在
       /// </summary>
       /// <param name="EmailAddress">邮箱地址</param>
       /// <returns>如果已存在返回true，不存在返回false</returns>
       public bool ValidEmailAddressIsAlreadyExists(string EmailAddress)
       {
           int total = db.SysUserInfoes.Where(q => q.Email == EmailAddress).ToList().Count;
           return total > 0;
       }
    }
}
