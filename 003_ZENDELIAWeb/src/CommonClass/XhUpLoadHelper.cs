/*
 * Holds small helpers for handling xhEditor uploads: reading a file's extension, creating the
 * target folder, and escaping text for a reply.
 */
using System.IO;

namespace ZENDELIA.Web.CommonClass
{
    /// <summary>
    /// xhEditor 上传辅助方法
    /// </summary>
    public class XhUpLoadHelper
    {
        /// <summary>
        /// 文件扩展名(小写，不含点)
        /// </summary>
        public string GetFileExt(string fullPath)
        {
            // For "a/b.JPG", GetExtension gives ".JPG", which becomes "jpg"; a path without an
            // extension gives an empty string.
            return Path.GetExtension(fullPath).TrimStart('.').ToLower();
        }

        /// <summary>
        /// 目录不存在时创建
        /// </summary>
        public void CreateFolder(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);
            }
        }

        /// <summary>
        /// 转义为可放进单引号 JSON 字符串的文本
        /// </summary>
        public string jsonString(string str)
        {
            // Backslashes are doubled first; otherwise the backslashes added for quotes and line
            // breaks would be doubled again, so "a'b" becomes a\'b.
            return str.Replace("\\", "\\\\").Replace("'", "\\'").Replace("\r", "\\r").Replace("\n", "\\n");
        }
    }
}
