/*
 * Supplies data-layer constants: four type item IDs read from appSettings when the class
 * initializes, a default picture path and two shop kind codes.
 */
using System.Configuration;

namespace zendelia.Data.Common
{
    public sealed class DataConstants
    {
        /// <summary>
        /// Each of these four is read once at class initialization; a key missing from appSettings
        /// leaves its field null.
        /// </summary>
        public static string PromotionTypeItemID = ConfigurationManager.AppSettings["PromotionTypeItemID"];

        public static string ProductTypeItemID = ConfigurationManager.AppSettings["ProductTypeItemID"];

        public static string UserTypeItemID = ConfigurationManager.AppSettings["UserTypeItemID"];

        public static string SourceTypeItemID = ConfigurationManager.AppSettings["SourceTypeItemID"];

        /// <summary>
        /// The "~" marks a path relative to the application root.
        /// </summary>
        public static readonly string DefaultShowPicUrl = "~/Content/upload/product_imgs/product_01.jpg";

        public const int WebShop = 1;

        public const int EntityShop = 2;
    }
}
