/*
 * Holds static string helpers; the private constructor means the class is used only through its
 * static members.
 */
namespace ZENDELIA.Web.CommonClass
{
    #region 字符串操作类 StrHelper
    /// <summary>
    /// 字符串操作类
    /// </summary>
    public sealed class StrHelper
    {
        private StrHelper()
        { }

        #region 当字符串为空或null时替换为替换字符串　public static string IsNull(string srcStr,string replaceNullValue)
        /// <summary>
        /// 当字符串为空或null时替换为替换字符串
        /// </summary>
        /// <param name="srcStr"></param>
        /// <param name="replaceNullValue"></param>
        /// <returns></returns>
        public static string IsNull(string srcStr, string replaceNullValue)
        {
            // Both null and "" take the replacement, but whitespace does not: IsNull("", "-")
            // gives "-", while IsNull(" ", "-") gives " ".
            if (string.IsNullOrEmpty(srcStr))
            {
                return replaceNullValue;
            }
            else
            {
                return srcStr;
            }
        }
        #endregion
    }
    #endregion
}
