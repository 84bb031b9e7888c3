/*
 * Lets a signed-in user list, edit and save their published entries, and upload or delete the
 * pictures attached to them. Uploaded picture names are kept per user in the static
 * PicNameDictionary, keyed by the Membership provider key, as one comma-terminated string. UpLoad
 * adds to that string and writes two resized JPEGs. Save folds the pending names into the entry's
 * PictureShow XML, shaped as <imgs><filename>…</filename></imgs>, and sets a TempData flag.
 * ClearePicDictionary then deletes the pending files unless that flag says "Success", and drops
 * the user's key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using zendelia.Data;
using zendelia.Data.Entities;
using zendelia.Data.Common;
using System.Web.Security;
using System.Text;
using System.Xml;
using System.IO;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing;
using Webdiyer.WebControls.Mvc;

namespace ZENDELIA.Web.Controllers
{
    
    public class PublishInfoController : Controller
    {
        /// <summary>
        /// One context per controller instance, used for the list and edit queries and for writing
        /// the saved entry back.
        /// </summary>
        private KXCXWDBContext db = new KXCXWDBContext();
        private CommonRepositories comm = new CommonRepositories();
        /// <summary>
        /// Static, so it is shared by every request and user for the life of the application; every
        /// read and write below is done inside lock on the dictionary itself. A value is each file
        /// name followed by a comma, so two uploads give "A.jpg,B.jpg,".
        /// </summary>
        private static Dictionary<string, String> PicNameDictionary = new Dictionary<string, string>();
        /// <summary>
        /// Lists only the current user's entries. A null type selects WebShop entries and any
        /// non-null type selects EntityShop ones; the number itself is not compared.
        /// </summary>
        [Authorize]
        public ActionResult MyHome(string sortOrder, string searchString, int? type, int? page = 1)
        {
            ViewData["ProductMenu"] = comm.getProductCategoryList();
            ViewData["dlCount"] = "0";
          
            #region 2014年4月29日
            //根据UserID获取出他发送到互市通和智慧出行平台内的信息，而到一起进行显示,
            string userid = Membership.GetUser().ProviderUserKey.ToString();
            // Toggles the sort link: when the current order is "Date" the link asks for "Date
            // desc", otherwise for "Date".
            ViewBag.DateSortParm = sortOrder == "Date" ? "Date desc" : "Date";
            var userinfo = from s in db.PublichInformations
                           where s.PublishID == userid && s.InfoType == (type == null ? DataConstants.WebShop : DataConstants.EntityShop)
                           select s;
            if (!String.IsNullOrEmpty(searchString))
            {
                // Both sides are upper-cased, so the title search ignores case.
                userinfo = userinfo.Where(s => s.Title.ToUpper().Contains(searchString.ToUpper()));
            }
            // Only the exact value "Date" sorts oldest first; null, "Date desc" or anything else
            // sorts newest first.
            switch (sortOrder)
            {
                case "Date":
                    userinfo = userinfo.OrderBy(s => s.PublishDate);
                    break;
                default:
                    userinfo = userinfo.OrderByDescending(s => s.PublishDate);
                    break;

            }
            int pageSize = 10;
            // Ten entries per page, page 1 when none is given; an Ajax request gets only the
            // "List" partial so the pager can swap the list in place.
            int pageNumber = (page ?? 1);
            var infolist = userinfo.ToPagedList(pageNumber, pageSize);
            if (Request.IsAjaxRequest())
            {
                return PartialView("List", infolist);
            }
            return View(infolist);
            #endregion
        }
        /// <summary>
        /// Builds the edit form for an entry, returning 404 when the id matches nothing.
        /// </summary>
        [Authorize]
        public ActionResult WebShopEdit(string id)
        {
            var promotionTypeItem = comm.getTypeListByIdForDropDownList(DataConstants.PromotionTypeItemID);
            var sourceTypeItem = comm.getTypeListByIdForDropDownList(DataConstants.SourceTypeItemID);
            ViewBag.PromotionType = new SelectList(promotionTypeItem, "Id", "Name", "288602C8-094D-445B-B51F-52FCA8A9551C");
            ViewBag.SourceList = new SelectList(sourceTypeItem, "Id", "Name", "FF2BB1F4-E4D7-43D7-9454-B478462993F7");
            //找出该商情数据
            PublichInformation pinfo = db.PublichInformations.Where(q => q.InformationID == id).FirstOrDefault();
            if (pinfo == null) return HttpNotFound();
            List<SelectListItem> listItem = new List<SelectListItem>();
            var rootCategoryList = comm.getRootProductCategoryList();
            // With a category set, its parent (ItemDeitalPID) becomes the selected root and that
            // parent's children fill the second list with the entry's own category selected.
            if (pinfo.ItemDeitalID != null)
            {
                var sysItems = db.SysItemDetials.Where(q => q.ItemDeitalID == pinfo.ItemDeitalID).FirstOrDefault();
                List<SysItemDetial> childcategoryList = comm.getProductCategoryListById(sysItems.ItemDeitalPID);
                ViewBag.rootCategoryList = new SelectList(rootCategoryList, "Id", "Name", sysItems.ItemDeitalPID);
                ViewBag.CategoryList = new SelectList(childcategoryList, "ItemDeitalID", "itemDetialName", pinfo.ItemDeitalID);
            }
            else
            {
                ViewBag.rootCategoryList = new SelectList(rootCategoryList, "Id", "Name");
                // Empty Value, so the placeholder posts no category until one is chosen.
                listItem.Add(new SelectListItem { Value = "", Text = "请选择类别" });
                ViewBag.CategoryList = listItem;
            }
            ViewBag.UserKey = Membership.GetUser().ProviderUserKey.ToString();
            return View(pinfo);
        }
        /// <summary>
        /// 根据ID获取产品类型列表
        /// </summary>
        /// <param name="ParentID"></param>
        /// <returns></returns>
        public JsonResult QY(string ParentID)
        {
            // Returns the child categories of ParentID as JSON. A placeholder with an empty value
            // comes first, the same shape as the CategoryList built in WebShopEdit when no
            // category is set. AllowGet lets it answer GET requests.
            List<SysItemDetial> productList = comm.getProductCategoryListById(ParentID);
            List<SelectListItem> itemList = new List<SelectListItem>();
            itemList.Add(new SelectListItem { Value = "", Text = "请选择类别" });
            foreach (var item in productList)
            {
                itemList.Add(new SelectListItem { Value = item.ItemDeitalID, Text = item.itemDetialName });
            }

            return Json(itemList, JsonRequestBehavior.AllowGet);
        }

        /// <summary>
        /// Loads the entry for the entity-shop form with only the promotion type list; unlike
        /// WebShopEdit it builds no category lists.
        /// </summary>
        [Authorize]
        public ActionResult EntityShopEdit(string id)
        {
            var promotionTypeItem = comm.getTypeListByIdForDropDownList(DataConstants.PromotionTypeItemID);
            ViewBag.PromotionType = new SelectList(promotionTypeItem, "Id", "Name", "288602C8-094D-445B-B51F-52FCA8A9551C");

            //找出该商情数据
            PublichInformation pinfo = db.PublichInformations.Where(q => q.InformationID == id).FirstOrDefault();
            if (pinfo == null) return HttpNotFound();
            return View(pinfo);
        }

        /// <summary>
        /// 信息发布的保存实现方法
        /// </summary>
        /// <param name="publichInformation">生成的信息对象</param>
        /// <returns></returns>
        [HttpPost]
        [Authorize]
        public ActionResult Save(PublichInformation publichInformation)
        {
            // Ownership is checked against the stored row: the save goes ahead only when the model
            // is valid, the posted InformationID exists, and its PublishID equals the current
            // user's key. Otherwise the user is redirected to ReleaseErroy.
            PublichInformation stored = comm.getInfoById(publichInformation.InformationID);
            if (ModelState.IsValid && stored != null && stored.PublishID == Membership.GetUser().ProviderUserKey.ToString())
            {
                string radiovalue = Request.Form["faceRadio"];
                publichInformation.MapUrl = radiovalue;
                //处理图片序列，图片序列在添加图片和删除图片的时候保存在字典PicNameDictionary里面.其键为用户的ID，变为滚动图片存储所需要的XML格式数据,多个图片的然后保存到数据库
                publichInformation.PictureShow = AppendPicListXml(publichInformation.InformationID);
                // Marking the whole entity Modified writes every posted property over the stored
                // row, not just the fields changed on the form.
                db.Entry(publichInformation).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                // ClearePicDictionary reads this flag; with "Success" it keeps the uploaded files
                // instead of deleting them.
                TempData["status"] = "Success";
                return RedirectToAction("ReleaseSuccess", new { id = publichInformation.InformationID });
            }
            else
            {
                //到信息发布失败的页面中去
                return RedirectToAction("ReleaseErroy");
            }
        }
        /// <summary>
        /// 发布成功页面
        /// </summary>
        /// <returns></returns>
        public ActionResult ReleaseSuccess(string id)
        {
            // Passes null to the view when the id matches nothing.
            var menuItem = db.PublichInformations.Where(q => q.InformationID == id).FirstOrDefault();
            return View(menuItem);
        }
        /// <summary>
        /// 发布失败页面
        /// </summary>
        /// <returns></returns>
        public ActionResult ReleaseErroy()
        {
            return View();
        }
        public ActionResult Other(string userId)
        {
            return View();
        }
        /// <summary>
        /// 追加图片列表Xml格式的字符
        /// </summary>
        /// <param name="infoid">信息id</param>
        /// <returns>图片列表字符</returns>
        private string AppendPicListXml(string infoId)
        {
            // A missing entry is treated like an empty PictureShow, so a fresh <imgs> root is
            // built.
            string picXml = "";
            //获取该信息数据，并且得到其信息图片字段，然后根据用户id查字典得到要上传的图片文件名
            PublichInformation pinfo = comm.getInfoById(infoId);
            picXml =pinfo!=null?pinfo.PictureShow: "";
            var mu = Membership.GetUser();
            string userKey = mu.ProviderUserKey.ToString();
            // Empty picture field: builds the XML by hand. With pending "a.jpg,b.jpg," the split
            // gives "a.jpg", "b.jpg" and a trailing "", which is skipped, producing
            // <imgs><filename>a.jpg</filename><filename>b.jpg</filename></imgs>. With no pending
            // names the result is <imgs></imgs>.
            if (picXml == "")
            {
                //追加首个或首批图片节点
                StringBuilder sb = new StringBuilder();
                sb.Append("<imgs>");
                lock (PicNameDictionary)
                if (PicNameDictionary.ContainsKey(userKey) && PicNameDictionary[userKey] != "")
                {
                    var _tempPicArray = PicNameDictionary[userKey];
                    foreach (var item in _tempPicArray.Split(','))
                    {
                        if (item != "")
                        {
                            sb.Append(String.Format("<filename>{0}</filename>", item));
                        }
                    }
                }
                sb.Append("</imgs>");
                return sb.ToString();
            }
            else
            {
                //载入其信息图片字段，然后根据用户id查字典得到要上传的图片文件名，然后取数组再次增加节点返回数据
                XmlDocument pics_info = new XmlDocument();
                // With no resolver, loading the stored XML fetches no external DTDs or entities.
                pics_info.XmlResolver = null;
                pics_info.LoadXml(picXml);
                {
                    // Existing pictures stay in place and the pending names are appended after
                    // them under the same root.
                    XmlNode xmlnode = pics_info.SelectSingleNode("imgs");
                    {
                        lock (PicNameDictionary)
                        if (PicNameDictionary.ContainsKey(userKey) && PicNameDictionary[userKey] != "")
                        {
                            var _tempPicArray = PicNameDictionary[userKey];
                            foreach (var item in _tempPicArray.Split(','))
                            {
                                if (item == "") continue;
                                XmlElement xml = pics_info.CreateElement("filename");
                                xml.InnerText = item;
                                xmlnode.AppendChild(xml);
                            }
                        }
                    }
                    // The dictionary entry is left untouched here; it is only removed later by
                    // RemovePicDic.
                    return pics_info.OuterXml;
                }
            }
        }
        /// <summary>
        /// 删除字典中存放的用户ID对应的图片文件名。也即在点击保存时和清除upLoader控件中上传成功的图片列表
        /// </summary>
        public void DeleteImgsInDic()
        {
            // Deletes the big and thumbnail files for every name still pending for the current
            // user, but leaves the dictionary entry itself in place.
            var mu = Membership.GetUser();
            string userKey = mu.ProviderUserKey.ToString();
            lock (PicNameDictionary)
            if (PicNameDictionary.ContainsKey(userKey) && PicNameDictionary[userKey] != "")
            {
                var _tempPicArray = PicNameDictionary[userKey];
                foreach (var item in _tempPicArray.Split(','))
                {
                    if (item != "")
                    {
                        DeletePic("big", item);
                        DeletePic("thumbnail", item);
                    }
                }
            }
        }

        /// <summary>
        /// Drops the user's pending list; Remove on a key that is not there simply returns false.
        /// </summary>
        public void RemovePicDic()
        {
            var mu = Membership.GetUser();
            string userKey = mu.ProviderUserKey.ToString();
            lock (PicNameDictionary)
              PicNameDictionary.Remove(userKey);
        }

        /// <summary>
        /// 图片上传保存实现
        /// </summary>
        /// <param name="filedata"></param>
        /// <returns></returns>
        [Authorize]
        [HttpPost]
        public ActionResult UpLoad(HttpPostedFileBase filedata)
        {
            //不保存，可能会造成该缩略图的关系无法建立，进而到点击删除的时候无法删除该缩略图信息。
            string userkey = Membership.GetUser().ProviderUserKey.ToString();
            //生成文件名
            string picName = DateTime.Now.ToString("yyyyMMddHHmmssfff");
            // The name is the current time to the millisecond, and the same name is used in both
            // folders. The thumbnail is written first at 100×100, then the big copy at 640×480.
            // Each SavePicFormat call writes the name to the response, so the body carries it
            // twice and carries no ".jpg".
            SavePicFormat("thumbnail", picName, 100, 100, filedata);
            SavePicFormat("big", picName, 640, 480, filedata);
            // The dictionary stores the name with ".jpg," appended, so later matches in DeletePic
            // need the extension included.
            lock (PicNameDictionary)
            if (PicNameDictionary.ContainsKey(userkey))
            {
                PicNameDictionary[userkey] = PicNameDictionary[userkey] + picName + ".jpg,";
            }
            else
            {
                PicNameDictionary.Add(userkey, picName + ".jpg,");
            }
            return new EmptyResult();
        }
        /// <summary>
        /// Scales the upload to fit inside target_width×target_height while keeping its aspect
        /// ratio, centres it on a white canvas of exactly the target size, and saves a JPEG named
        /// thumbnail_id.jpg under ~/Content/upload/&lt;folder&gt;/.
        /// </summary>
        private void SavePicFormat(string folder,string thumbnail_id, int target_width, int target_height, HttpPostedFileBase jpeg_image_upload)
        {
            System.Drawing.Image image_upload = null;
            System.Drawing.Bitmap new_image = null;
            System.Drawing.Graphics tn_graphic = null;
            try
            {
                image_upload = System.Drawing.Image.FromStream(jpeg_image_upload.InputStream);
                int upload_img_width = image_upload.Width;
                int upload_img_height = image_upload.Height;
                //生成的缩略图实际尺寸
                int new_width;
                int new_height;
                //缩略图宽高比
                float target_wh_ratio = (float)target_width / (float)target_height;
                //源图片宽高比
                float upload_wh_ratio = (float)upload_img_width / (float)upload_img_height;
                // A target wider than the source fixes the height. For example, 300×600 into
                // 640×480: 1.333 > 0.5, so height is 480, width is floor(0.5×480) = 240, and x =
                // (640−240)/2 = 200.
                if (target_wh_ratio > upload_wh_ratio)
                {
                    new_height = target_height;
                    new_width = (int)Math.Floor(upload_wh_ratio * target_height);
                }
                else
                {
                    // Otherwise the width is fixed. For example, 800×400 into 100×100: 1 > 2 is
                    // false, so width is 100, height is floor(100/2) = 50, and y = (100−50)/2 =
                    // 25.
                    new_height = (int)Math.Floor(target_width / upload_wh_ratio);
                    new_width = target_width;
                }
                //防止图片大小不够微缩导致的失真。
                new_width = new_width > target_width ? target_width : new_width;
                new_height = new_height > target_height ? target_height : new_height;
                // The canvas is always the full target size, so any area the picture does not
                // cover stays white.
                new_image = new Bitmap(target_width, target_height);
                string dir = Server.MapPath("~/Content/upload/"+folder+"/");
                tn_graphic = System.Drawing.Graphics.FromImage(new_image);
                //将缩略图背景设置成白色（因为等比例缩放至整个缩略图尺寸，该值设为background-color:white;）
                using (SolidBrush brush = new SolidBrush(System.Drawing.Color.White))
                    tn_graphic.FillRectangle(brush,
                                        new System.Drawing.Rectangle(0, 0, target_width, target_height));
                //计算将缩略图显示在中央的参数
                int new_x = (target_width - new_width) / 2;
                int new_y = (target_height - new_height) / 2;
                tn_graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                //缩小图像
                tn_graphic.DrawImage(image_upload, new_x, new_y, new_width, new_height);
                //将图像保存为Jpeg图像
                new_image.Save(dir + thumbnail_id + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
                Response.Write(thumbnail_id);
            }
            finally
            {
                // The finally block releases the bitmap, the graphics object and the decoded
                // upload even when decoding or saving throws.
                if (new_image != null)
                    new_image.Dispose();
                if (tn_graphic != null)
                    tn_graphic.Dispose();
                if (image_upload != null)
                    image_upload.Dispose();
            }
        }
        /// <summary>
        /// Same fit-and-centre scaling as SavePicFormat, but fixed at 100×100 on a black
        /// background. It saves to the upload root rather than a subfolder, sets the status code
        /// itself, and ends the response in finally.
        /// </summary>
        private void GenerationThumbnail(HttpPostedFileBase jpeg_image_upload, string thumbnail_id)
        {
            System.Drawing.Image image_upload = null;
            System.Drawing.Image image = null;
            System.Drawing.Bitmap new_image = null;
            System.Drawing.Graphics tn_graphic = null;
            MemoryStream ms = null;
            try
            {
                try
                {
                    image_upload = System.Drawing.Image.FromStream(jpeg_image_upload.InputStream);
                    image = image_upload;
                    int upload_img_width = image.Width;
                    int upload_img_height = image.Height;

                    //缩略图宽、高计算
                    int new_img_width = 100;
                    int new_img_height = 100;

                    //生成的缩略图实际尺寸
                    int tn_real_width;
                    int tn_real_height;
                    //缩略图宽高比
                    float tn_wh_ratio = (float)new_img_width / (float)new_img_height;
                    //源图片宽高比
                    float upload_wh_ratio = (float)upload_img_width / (float)upload_img_height;
                    if (tn_wh_ratio > upload_wh_ratio)
                    {
                        tn_real_height = new_img_height;
                        tn_real_width = (int)Math.Floor(upload_wh_ratio * new_img_height);
                    }
                    else
                    {
                        tn_real_height = (int)Math.Floor(new_img_width / upload_wh_ratio);
                        tn_real_width = new_img_width;
                    }
                    //防止图片大小不够微缩导致的失真。
                    tn_real_width = tn_real_width > new_img_width ? new_img_width : tn_real_width;
                    tn_real_height = tn_real_height > new_img_height ? new_img_height : tn_real_height;
                    new_image = new Bitmap(new_img_width, new_img_height);
                    tn_graphic = Graphics.FromImage(new_image);
                    //将缩略图背景设置成黑色
                    tn_graphic.FillRectangle(new SolidBrush(Color.Black),
                                            new System.Drawing.Rectangle(0, 0, new_img_width, new_img_height));
                    //计算将缩略图显示在中央的参数
                    int tn_real_x = (new_img_width - tn_real_width) / 2;
                    int tn_real_y = (new_img_height - tn_real_height) / 2;
                    //设置缩小算法，高质量，低速度
                    tn_graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    tn_graphic.DrawImage(image, tn_real_x, tn_real_y, tn_real_width, tn_real_height);
                    ms = new MemoryStream();
                    string path_to_upload = Server.MapPath("~/Content/upload/");
                    new_image.Save(ms, ImageFormat.Jpeg);
                    new_image.Save(path_to_upload + thumbnail_id + ".jpg", ImageFormat.Jpeg);

                    Response.StatusCode = 200;
                    Response.Write(thumbnail_id);
                }
                catch
                {
                    // Any failure while decoding, scaling or saving becomes a 500 with a fixed
                    // message instead of a thrown exception.
                    Response.StatusCode = 500;
                    Response.Write("An error occured");
                    Response.End();
                }
            }
            finally
            {
                if (new_image != null)
                    new_image.Dispose();
                if (tn_graphic != null)
                    tn_graphic.Dispose();
                if (image != null)
                    image.Dispose();
                if (image_upload != null)
                    image_upload.Dispose();
                // Ends the response on both the success and the error path, after the resources
                // are disposed.
                Response.End();
            }
        }
        /// <summary>
        /// 删除图片
        /// </summary>
        /// <param name="filedata"></param>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeletePic(HttpPostedFileBase filedata)
        {
            // Deletes one picture, identified by form field "id", for the entry given by form
            // field "infoid".
            var mu = Membership.GetUser();
            string userkey = mu.ProviderUserKey.ToString();
            //图片的id，同时也是图片的名称
            string picName = Request.Form["id"];
            string infoId = Request.Form["infoid"];
            //只删除自己的图片：自己信息图片集里的，或自己刚上传、还在字典里的
            PublichInformation pinfo = comm.getInfoById(infoId);
            // An entry owned by someone else stops the request here with nothing deleted.
            if (pinfo != null && pinfo.PublishID != userkey) return new EmptyResult();
            // Counts as part of the entry only on an exact <filename>name</filename> match in its
            // stored XML.
            bool inInfo = pinfo != null && pinfo.PictureShow != null && pinfo.PictureShow.Contains("<filename>" + picName + "</filename>");
            lock (PicNameDictionary)
            if (!inInfo && !(PicNameDictionary.ContainsKey(userkey) && ("," + PicNameDictionary[userkey]).Contains("," + picName + ",")))
            {
                return new EmptyResult();
            }
            DeletePic("thumbnail", picName);
            DeletePic("big", picName);
            //删除该文件。同时要将图片从信息的图片集里面移除，这里可能需要根据不同情况实现，如果创建的新的信息，那么肯定不存在，如果是对已经有的信息进行修改，那么我们会传递过来其id。
            //判断该图片是否被删除
            var deleteResult = comm.DeleteimgDataById(infoId, picName);
            lock (PicNameDictionary)
            if (!deleteResult && PicNameDictionary.ContainsKey(userkey))
            {
                // When the stored entry reported no removal, the name is assumed to be an unsaved
                // upload and its "name," text is cut from the pending string.
                PicNameDictionary[userkey] = PicNameDictionary[userkey].Replace(picName + ",", "");
            }
            return new EmptyResult();
        }
        /// <summary>
        /// 清除字典里的用户ID
        /// </summary>
        /// <returns></returns>
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult ClearePicDictionary()
        {

            // Reading TempData here consumes the flag set by Save. Without "Success", every
            // pending upload is removed from disk, for example when the user leaves the form
            // without saving. The user's key is dropped in either case.
            if (TempData["status"] == null || TempData["status"].ToString() != "Success")
            {
                DeleteImgsInDic();
            }
            RemovePicDic();
            return new EmptyResult();
        }

        /// <summary>
        /// Does nothing for a null or empty name, and ignores a file that is not there.
        /// </summary>
        private void DeletePic(string folder ,string picName)
        {
            if (String.IsNullOrEmpty(picName))
            {
                return;
            }
            string dir = Path.GetFullPath(Server.MapPath("~/Content/upload/" + folder + "/"));
            // The trailing separator makes the prefix check below match only this folder, not a
            // sibling whose name starts the same way, such as "big2".
            if (!dir.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                dir += Path.DirectorySeparatorChar;
            }
            // GetFullPath resolves any "..\" in the name. A result outside the folder fails the
            // StartsWith check, and nothing is deleted.
            string picLocation = Path.GetFullPath(Path.Combine(dir, picName));
            if (!picLocation.StartsWith(dir, StringComparison.OrdinalIgnoreCase))
            {
                return;
            }
            if (System.IO.File.Exists(picLocation))
            {
                System.IO.File.Delete(picLocation);
            }
        }
    }
}
