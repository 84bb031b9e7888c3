/*
 * Reads categories, announcements and published items, and removes one picture entry from a
 * published item's XML picture list. All methods on one instance share the same database context.
 * Building a category path relies on the nodestring field as shared state. getCategroyLine seeds
 * it with the starting name, the recursive parent walk appends each ancestor's name after a comma,
 * and the split string is then reversed so the root comes first. Methods that return IQueryable or
 * IEnumerable query the database only when the result is enumerated.
 */
using zendelia.Data.Entities;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Xml;
 

namespace zendelia.Data.Common
{
    /// <summary>
    /// 公共仓库操作类
    /// </summary>
    public class CommonRepositories 
    {
         KXCXWDBContext db = new KXCXWDBContext();

        /// <summary>
        /// Holds the path for one getCategroyLine call at a time, because each call overwrites it
        /// before the walk starts.
        /// </summary>
        string nodestring = "";

        /// <summary>
        /// Matching uses string Contains on this joined text, so an id matches whenever it appears
        /// anywhere inside it.
        /// </summary>
        private const string ProductCategoryIds = "D3BB0CB2-1687-4695-B465-FCD62E4C8359,D6555FCA-1C55-4EE8-B5A3-9D071F38BDC8,A0849008-8481-4F9D-87F6-5378DBE44CCB,57B80499-26F8-48C1-BBF9-60FC3D67152D,5B1EBD6F-B183-4E97-BFEC-A73EBC5812AB,0EFECA0B-A21A-4B29-BAEE-6A8E5E844CA2";

        #region [ 栏目树 ]

        /// <summary>
        /// Node树
        /// </summary>
        /// <param name="categoryId"></param>
        /// <returns></returns>
        public string getCategroyLine(string categoryId)
        {
            // A categoryId with no row leaves item null, and the next line then throws.
            SysItemDetial item = db.SysItemDetials.Where(q => q.ItemDeitalID == categoryId).FirstOrDefault();
            nodestring = item.itemDetialName;
            getParentCategoryName(item.ItemDeitalPID); 
            string[] array = nodestring.Split(',');
            int length = array.Length;
            // Example: leaf C with parent B and root A gives "C,B,A". The last element starts str
            // as "A", and the loop adds "B" and "C" to give "A--B--C". A category with no parent
            // returns its own name.
            string str = array[length - 1];
            if (length > 1)
            {
                for (int i = length - 2; i >= 0; i--)
                {
                    str += "--" + array[i];
                }
            }
            return str;

        }

        /// <summary>
        /// 获取上一级栏目名称
        /// </summary>
        /// <param name="itemDeitalID"></param>
        private void getParentCategoryName(string itemDeitalID)
        {
            // The recursion stops once the id matches no row, which includes the root's null
            // parent id.
            SysItemDetial item = db.SysItemDetials.Where(q => q.ItemDeitalID == itemDeitalID).FirstOrDefault();
            if (item != null)
            {
                nodestring += "," + item.itemDetialName;
                getParentCategoryName(item.ItemDeitalPID);
            }
        }
        #endregion

        #region [ 文章相关方法 ]

        public List<AnnouncementInfo> getAnnouncementList(string typeId)
        {
            // Only the 10 newest announcements of the type are returned; an empty type means every type.
            List<AnnouncementInfo> infoList=db.AnnouncementInfoes.Where(q => typeId == "" || q.ItemID == typeId).OrderByDescending(q => q.CreateDate).Take(10).ToList();
            return infoList;
        }

        public List<SysItemDetial> getProductCategoryList()
        {
            // Because && binds tighter than ||, the rows returned are product-type rows whose id
            // is listed, plus children of any listed id whatever their item type.
            var jq = from q in db.SysItemDetials
                     where (q.ItemID == DataConstants.ProductTypeItemID && ProductCategoryIds.Contains(q.ItemDeitalID) || ProductCategoryIds.Contains(q.ItemDeitalPID))
                     orderby q.CreateDate
                     select q;
            return jq.ToList();
        }

        public List<PublichInformation> getAreaProductList(int shoptype,string typeid)
        {
            // Returns the three newest items for one area and shop type.
            return db.PublichInformations.Where(q => q.AreaType == typeid && q.InfoType == shoptype).OrderByDescending( q => q.PublishDate).Take(3).ToList();

        }

        public IQueryable<PublichInformation> getProductListByCategory(string categoryId)
        {
            return from q in db.PublichInformations where q.ItemDeitalID == categoryId orderby q.PublishDate descending select q;
        }

        public List<SysItemDetial> getTypeListById(string typeId)
        {
            return db.SysItemDetials.Where(p => p.ItemID.Equals(typeId)).OrderBy(p => p.OrderID).ToList();
        }

        public IEnumerable getTypeListByIdForDropDownList(string typeId)
        {
            // Projects each row to an anonymous object with Name and Id, for binding by property
            // name.
            var items = from c in db.SysItemDetials where (c.ItemID.Equals(typeId)) orderby c.OrderID select new { Name = c.itemDetialName, Id = c.ItemDeitalID };
            return items;
        }

        public IEnumerable getRootProductCategoryList()
        {
            // Root categories are product-type rows with no parent id.
            var items = from c in db.SysItemDetials where ((c.ItemID.Equals(DataConstants.ProductTypeItemID)) && (c.ItemDeitalPID == null)) orderby c.OrderID select new { Name = c.itemDetialName, Id = c.ItemDeitalID };
            return items;
        }

        public List<SysItemDetial> getProductCategoryListById(string categoryId)
        {
            return db.SysItemDetials.Where(c => (c.ItemDeitalPID.Equals(categoryId))).OrderBy(c => c.OrderID).ToList();
        }

        #endregion

        #region [ 编辑器结构 ]
        public PublichInformation getInfoById(string infoId)
        {
            return db.PublichInformations.Where(q => q.InformationID == infoId).FirstOrDefault();
        }

        public bool DeleteimgDataById(string infoId, string filename)
        {
            // When the item is missing or has no picture XML, the method returns false without
            // saving.
            PublichInformation ent = getInfoById(infoId);
            string str = ent == null ? null : ent.PictureShow;
            if (!string.IsNullOrEmpty(str))
            { 
                XmlDocument doc = new XmlDocument();
                // A null resolver keeps external entities and DTDs from being fetched while the
                // XML is parsed.
                doc.XmlResolver = null;
              
                doc.LoadXml(str);
                // Expects a root element named imgs. Without one, imgs is null and the loop
                // throws.
                XmlNode imgs = doc.SelectSingleNode("imgs");
                foreach (XmlNode node in imgs.ChildNodes)
                {
                    // Only the first child whose text equals filename is removed. Returning right
                    // after RemoveChild stops enumeration of the node list that was just changed.
                    if (node.InnerText == filename)
                    {
                        imgs.RemoveChild(node);
                        // The edited XML is written back to the entity and saved at once.
                        ent.PictureShow = doc.OuterXml;
                        db.SaveChanges();
                        return true;
                    }
                }
                return false;
            }
            else
            {
                return false;
            }
        }

        #endregion
    }
}
