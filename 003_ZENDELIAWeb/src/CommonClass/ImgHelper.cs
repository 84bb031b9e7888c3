/*
 * Reads image settings from an XML configuration file: the image root folder and, for each
 * configured size, a folder name, width and height.
 */
using System.Collections.Generic;
using System.Xml;

namespace ZENDELIA.Web.CommonClass
{
    /// <summary>
    /// 图片尺寸配置(Content/xml/imgconfig.xml)
    /// </summary>
    public class ImgHelper
    {
        /// <summary>
        /// 图片根目录(相对网站根目录)，构造时从配置文件读取
        /// </summary>
        public static string ImgRootUrl;

        private XmlHelper config;

        public ImgHelper(string configFile)
        {
            config = new XmlHelper(configFile);
            // ImgRootUrl is static, so each new ImgHelper overwrites the value for every reader,
            // and the most recently loaded file wins.
            ImgRootUrl = config.Get("imgconfig", "root");
        }

        /// <summary>
        /// 获取每种图片尺寸：保存目录名、宽度、高度
        /// </summary>
        public List<ImgConfig> getImgConfigList()
        {
            List<ImgConfig> list = new List<ImgConfig>();
            // Each img node yields one ImgConfig; a missing attribute makes the indexer return
            // null and Value throw, and a non-numeric width or height makes int.Parse throw.
            foreach (XmlNode node in config.GetSubNodes("imgconfig/img"))
            {
                list.Add(new ImgConfig
                {
                    foldname = node.Attributes["foldname"].Value,
                    width = int.Parse(node.Attributes["width"].Value),
                    height = int.Parse(node.Attributes["height"].Value)
                });
            }
            return list;
        }
    }

    public class ImgConfig
    {
        public string foldname { get; set; }

        public int width { get; set; }

        public int height { get; set; }
    }
}
