/*
 * Provides file-backed XML reads and edits through XPath, plus static helpers that parse XML text,
 * merge two XML files, and turn XML into DataSet or DataTable objects. The instance methods share
 * only FileName and keep no document between calls. Each call loads the file again, and each
 * setter or add method saves the whole document back at once. So every write is visible to the
 * next read, and no separate flush step is needed. The nested XmlToData class is independent of
 * the instance state and works from a string or a path.
 */
using System;
using System.Data;
using System.Xml;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace ZENDELIA.Web.CommonClass
{
    /// <summary>
    /// XML操作类
    /// </summary>
    public sealed class XmlHelper
    {
        /// <summary>
        /// Path that every instance method passes to XmlDocument.Load, and that setters pass to
        /// Save.
        /// </summary>
        private string fileName = string.Empty;

        /// <summary>
        /// 文件名
        /// </summary>
        public string FileName
        {
            get { return fileName; }
            set { fileName = value; }
        }

        /// <summary>
        /// 构造函数
        /// </summary>		
        public XmlHelper(string fileName) {
            FileName = fileName;
        }
        
        /// <summary>
        /// Parses xmlString as a root element and returns the text of its first direct child with
        /// the given name; for "&lt;r&gt;&lt;k&gt;v&lt;/k&gt;&lt;/r&gt;" and "k" it returns "v".
        /// </summary>
        public static string GetElemContent(string xmlString, string elemName) {
            if (string.IsNullOrEmpty(xmlString)) return string.Empty;
            XElement xmlEle = XElement.Parse(xmlString);
            // A null or empty string, or a root with no child elements, gives an empty string
            // rather than an exception.
            if (xmlEle == null || xmlEle.Elements().Count() < 1)return string.Empty;
            // First() throws if children exist but none has this name; Value joins all descendant
            // text of that child.
            return xmlEle.Elements(elemName).First().Value;
        }

        /// <summary>
        /// 取得单点的XML值
        /// </summary>
        public string Get(string xPath)
        {
            // InnerXml returns the node's child markup, so a node holding <b>x</b> yields the text
            // "<b>x</b>", not just "x".
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            XmlNode xmlNode = xml.SelectSingleNode(xPath);

            if (xmlNode != null)
            {
                return xmlNode.InnerXml;
            }

            return string.Empty;
        }

        /// <summary>
        /// With onlyUpdateNodeName set, the structure of newFile wins and the values of oldFile are
        /// kept. For example, old &lt;a&gt;1&lt;/a&gt;&lt;b&gt;2&lt;/b&gt; and new
        /// &lt;a&gt;x&lt;/a&gt;&lt;c&gt;y&lt;/c&gt; give &lt;a&gt;1&lt;/a&gt;&lt;c&gt;y&lt;/c&gt;,
        /// written over oldFile. Otherwise newFile simply replaces oldFile. Both paths return 1.
        /// </summary>
        public static int UpdateXml(string newFile, string oldFile, bool onlyUpdateNodeName) {
            if (onlyUpdateNodeName) {
                XElement newXmlEle = XElement.Load(newFile);
                XElement oldXmlEle = XElement.Load(oldFile);
                IEnumerable<XElement> collection = oldXmlEle.Elements();
                foreach (XElement xe in collection) {
                    // Matches only direct children by name, and only the first new element with
                    // that name; old elements missing from newFile are dropped.
                    if (newXmlEle.Element(xe.Name) != null) {
                        newXmlEle.Element(xe.Name).Value = xe.Value;//将老元素的值给新元素
                    }
                }
                // The merged document is saved to oldFile's path, while newFile stays untouched.
                newXmlEle.Save(oldFile);//覆盖旧的xml文件
            } else {
                // The true argument allows overwriting an existing oldFile.
                System.IO.File.Copy(newFile, oldFile, true);
                return 1;
            }
            return 1;
        }

        /// <summary>
        /// 取得节点(使用绝对路径else如"/Node")的XML对象
        /// </summary>
        public XmlNodeList GetSubNodes(string xpath)
        {
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(FileName);
            // The nodes belong to a document loaded just for this call, so editing them does not
            // change the file.
            return xmlDoc.SelectNodes(xpath);
        }

        /// <summary>
        /// 取得单点的XML值
        /// </summary>
        public string Get(string xPath, string attrName)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            XmlNode xmlNode = xml.SelectSingleNode(xPath);
            // Returns an empty string when either the node or the attribute is absent, so callers
            // cannot tell an empty value from a missing one.
            if (xmlNode != null && xmlNode.Attributes[attrName] != null)
            {
                return xmlNode.Attributes[attrName].Value;
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// 取得指定节点的属性字符串
        /// </summary>
        public List<string> GetValues(string xPath, string attrName)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(FileName);
            XmlNodeList xmlNodeList = doc.SelectNodes(xPath);
            List<string> list = new List<string>();
            foreach (XmlNode xmlNode in xmlNodeList)
            {
                // Every matched node must carry attrName; no match at all gives an empty list.
                list.Add(xmlNode.Attributes[attrName].Value);
            }

            return list;
        }

        /// <summary>
        /// 修改节点
        /// </summary>
        public void Set(string xPath, string nodeValue)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            XmlNode xmlNode = xml.SelectSingleNode(xPath);
            if (xmlNode != null)
            {
                // Assigning InnerXml parses nodeValue as markup, which replaces all existing
                // children.
                xmlNode.InnerXml = nodeValue;
            }
            // Saves even when no node matched, which rewrites the file unchanged.
            xml.Save(FileName);
        }

        /// <summary>
        /// 修改属性和属性值
        /// </summary>		
        public void Set(string xPath, string attrName, string attrValue)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            XmlNode xmlNode = xml.SelectSingleNode(xPath);
            // Only changes an attribute that already exists; it never creates one.
            if (xmlNode != null && xmlNode.Attributes[attrName] != null)
            {
                xmlNode.Attributes[attrName].Value = attrValue;
            }

            xml.Save(FileName);
        }

        /// <summary>
        /// 判断节点是否已经存在
        /// </summary>
        /// <param name="xPath">节点的XPath</param>		
        public Boolean IsExists(string xPath)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            // True when at least one node matches the XPath.
            XmlNode xmlNode = xml.SelectSingleNode(xPath);
            if (xmlNode != null)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 为指定XPath的节点添加一个没有属性值的子节点
        /// </summary>
        /// <param name="parentNodeXPath">节点的XPath</param>
        /// <param name="subNodeName">节点的名称</param>
        ///<param name="subAttrName">属性名称</param>
        ///<param name="subAttrValue">属性值</param>	
        public void AddSubNode(string parentNodeXPath, string subNodeName, string subAttrName, string subAttrValue)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            // The parent XPath must match a node, or AppendChild below has no target.
            XmlNode xmlNode = xml.SelectSingleNode(parentNodeXPath);
            // The new element always gets exactly one attribute and no content, and is appended
            // after existing children.
            XmlElement xmlElem = xml.CreateElement(subNodeName);
            XmlAttribute xmlAttr = xml.CreateAttribute(subAttrName);
            xmlAttr.Value = subAttrValue;
            xmlElem.Attributes.Append(xmlAttr);
            xmlNode.AppendChild(xmlElem);
            xml.Save(FileName);
        }

        /// <summary>
        /// 添加节点
        /// </summary>
        /// <param name="parentNodeXPath">节点的XPath</param>
        /// <param name="innerXml">内容</param>		
        public void AddSubNode(string parentNodeXPath, string innerXml)
        {
            XmlDocument xml = new XmlDocument();
            xml.Load(FileName);
            XmlNode node = xml.SelectSingleNode(parentNodeXPath);
            // This sets the node's content rather than appending to it, so existing children are
            // replaced by the parsed innerXml fragment.
            node.InnerXml = innerXml;
            xml.Save(FileName);
        }

        /// <summary>
        /// XML转换为DataSet、DataTable
        /// </summary>
        public sealed class XmlToData
        {
            /// <summary>
            /// XML字符换转换成DataSet
            /// </summary>
            /// <param name="xmlStr">Xml字符串</param>
            public static DataSet CXmlToDataSet(string xmlStr)
            {
                // A null or empty string returns null, so the DataTable wrappers that index Tables
                // need non-empty input.
                if (!string.IsNullOrEmpty(xmlStr))
                {
                    System.IO.StringReader xmlSR = null;
                    XmlTextReader xmlReader = null;
                    try
                    {
                        DataSet ds = new DataSet();
                        xmlSR = new System.IO.StringReader(xmlStr);
                        xmlReader = new XmlTextReader(xmlSR);
                        // With no resolver, external DTDs or entities named in the text are not
                        // fetched while reading.
                        xmlReader.XmlResolver = null;
                        // ReadXml infers tables and columns from the element structure, and
                        // repeated elements become rows.
                        ds.ReadXml(xmlReader);
                        return ds;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        // Only closes the readers once they were created; a failure in the DataSet
                        // constructor leaves both null.
                        if (xmlReader != null)
                        {
                            xmlReader.Close();
                            xmlSR.Close();
                            xmlSR.Dispose();
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// XML字符换转换成DataTable
            /// </summary>
            /// <param name="xmlStr">Xml字符串</param>
            /// <param name="tableIndex">返回表索引</param>
            public static DataTable CXmlToDatatTable(string xmlStr, int tableIndex)
            {
                // tableIndex must be below Tables.Count, which depends on how many tables ReadXml
                // inferred.
                return CXmlToDataSet(xmlStr).Tables[tableIndex];
            }

            /// <summary>
            /// XML字符换转换成DataTable, 初始化时默认为Table(0)
            /// </summary>
            /// <param name="xmlStr">Xml字符串</param>
            public static DataTable CXmlToDatatTable(string xmlStr)
            {
                return CXmlToDataSet(xmlStr).Tables[0];
            }

            /// <summary>
            /// XML文件换转换成DataSet
            /// </summary>
            /// <param name="xmlFilePath">xmlFilePath</param>
            public static DataSet CXmlFileToDataSet(string xmlFilePath)
            {
                if (!string.IsNullOrEmpty(xmlFilePath))
                {
                    string strFile = xmlFilePath;
                    System.IO.StringReader xmlSR = null;
                    XmlTextReader xmlReader = null;

                    try
                    {
                        // The file is loaded and then serialized back to a string through
                        // InnerXml, so the DataSet is read from that text with resolving turned
                        // off.
                        XmlDocument xmlDoc = new XmlDocument();
                        xmlDoc.XmlResolver = null;
                        xmlDoc.Load(strFile);
                        DataSet ds = new DataSet();
                        xmlSR = new System.IO.StringReader(xmlDoc.InnerXml);
                        xmlReader = new XmlTextReader(xmlSR);
                        xmlReader.XmlResolver = null;
                        ds.ReadXml(xmlReader);
                        return ds;
                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                    finally
                    {
                        if (xmlReader != null)
                        {
                            xmlReader.Close();
                            xmlSR.Close();
                            xmlSR.Dispose();
                        }
                    }
                }
                return null;
            }

            /// <summary>
            /// XML文件换转换成DataTable
            /// </summary>
            /// <param name="xmlFilePath">xmlFilePath</param>
            /// <param name="tableIndex">返回表索引</param>
            public static DataTable CXmlToDataTable(string xmlFilePath, int tableIndex)
            {
                // A null or empty path leads CXmlFileToDataSet to return null, so this path must
                // be non-empty.
                return CXmlFileToDataSet(xmlFilePath).Tables[tableIndex];
            }

            /// <summary>
            /// XML文件换转换成DataTable
            /// </summary>
            /// <param name="xmlFilePath">xmlFilePath</param>
            public static DataTable CXmlToDataTable(string xmlFilePath)
            {
                return CXmlFileToDataSet(xmlFilePath).Tables[0];
            }
        }
    }   
}
