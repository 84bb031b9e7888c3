/*
 * Serves the shop's public pages, the logged-in publishing flow and two image upload endpoints
 * over a shared database context. Listing actions filter and sort PublichInformation rows, then
 * page them 12 at a time, returning a partial view for Ajax requests. Publishing runs in order:
 * the user uploads pictures through UpLoad, which saves resized copies and appends each name to
 * the user's entry in the static PicNameDictionary; then Release stores those names as XML with
 * the new record; then ClearePicDictionary drops the entry. That last call deletes the uploaded
 * files first unless Release left "Success" in TempData. Dictionary entries are keyed by the
 * member's ProviderUserKey string, hold names each followed by a comma (for example
 * "a.jpg,b.jpg,"), and are read or changed only inside a lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Web.Security;
using zendelia.Data;
using zendelia.Data.Entities;
using System.Text;
using System.Text.RegularExpressions;
using zendelia.Data.Common;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Xml.Linq;
using zendelia.Business;
using ZENDELIA.Web.CommonClass;
using System.Data.Entity.Validation;
using Webdiyer.WebControls.Mvc;

namespace ZENDELIA.Web.Controllers
{
	public class HomeController : Controller
	{
		/// <summary>
		/// One context per controller instance; actions query it directly and SaveChanges persists
		/// new publications and reviews.
		/// </summary>
		private KXCXWDBContext db = new KXCXWDBContext();
		private CommonRepositories comm = new CommonRepositories();
		/// <summary>
		/// Null until initImgPoth runs, so each method that reads the image size list calls
		/// initImgPoth first.
		/// </summary>
		private ImgHelper conlist;

		// 图片名称字典
		static Dictionary<string, string> PicNameDictionary = new Dictionary<string, string>();
        

        public ActionResult PubList()
        {
            return View();
        }

		/// <summary>
		/// Builds a fresh ImgHelper from the XML config on every call, so each request reads the
		/// current list of size folders.
		/// </summary>
		private void initImgPoth()
		{
			string imgConfig = Server.MapPath("~/Content/xml/imgconfig.xml");
			conlist = new ImgHelper(imgConfig);
		}

	
		/// <summary>
		/// For each promotion type, stores the eight newest WebShop items under a ViewData key
		/// equal to that type's ItemDeitalID. Three promotion types mean three queries. The view is
		/// expected to pair ViewBag.PromotionTypes with these keys.
		/// </summary>
		public ActionResult Index()
		{
		
			ViewBag.Message = "";
			ViewData["AnnouncementInfo"] = comm.getAnnouncementList("");
			ViewData["ProductMenu"] = comm.getProductCategoryList();
			ViewData["dlCount"] = "0";
			ViewData["BoutuqueArea"] = comm.getAreaProductList(DataConstants.WebShop, "69A8F0BA-6DD3-46B3-AB03-2E4688687153");
			ViewData["Characteristic"] = comm.getAreaProductList(DataConstants.WebShop, "96B19C29-4158-4D21-B417-09F48B888E7E");
			IList<SysItemDetial> promotionTypelist = comm.getTypeListById(DataConstants.PromotionTypeItemID);
			ViewBag.PromotionTypes = promotionTypelist;
			if (promotionTypelist != null && promotionTypelist.Count > 0)
			{
				foreach (SysItemDetial item in promotionTypelist)
				{
					ViewData[item.ItemDeitalID] = db.PublichInformations.Where(p => p.PromotionType.Equals(item.ItemDeitalID) && p.InfoType == DataConstants.WebShop).OrderByDescending(p => p.PublishDate).Take(8).ToList();
				}
			}

			return View();
		}

		/// <summary>
		/// Same data as Index except the per-promotion lists are filtered to EntityShop items, and
		/// ViewBag.Message is not set.
		/// </summary>
		public ActionResult EntityStore()
		{

			ViewData["AnnouncementInfo"] = comm.getAnnouncementList("");
			ViewData["ProductMenu"] = comm.getProductCategoryList();
			ViewData["dlCount"] = "0";
			ViewData["BoutuqueArea"] = comm.getAreaProductList(DataConstants.WebShop, "69A8F0BA-6DD3-46B3-AB03-2E4688687153");
			ViewData["Characteristic"] = comm.getAreaProductList(DataConstants.WebShop, "96B19C29-4158-4D21-B417-09F48B888E7E");
			IList<SysItemDetial> promotionTypelist = comm.getTypeListById(DataConstants.PromotionTypeItemID);
			ViewBag.PromotionTypes = promotionTypelist;
			if (promotionTypelist != null && promotionTypelist.Count > 0)
			{
				foreach (SysItemDetial item in promotionTypelist)
				{
					ViewData[item.ItemDeitalID] = db.PublichInformations.Where(p => p.PromotionType.Equals(item.ItemDeitalID) && p.InfoType == DataConstants.EntityShop).OrderByDescending(p => p.PublishDate).Take(8).ToList();
				}
			}

			return View();
		}

		public ActionResult About()
		{
			return View();
		}
		
		[Authorize]
        public ActionResult SelectType()
        {
            return View();
        }
		/// <summary>
		/// The category list becomes the model, and the incoming id is passed through to the view
		/// as "type".
		/// </summary>
		[Authorize]
		public ActionResult SelectCategory(string id)
		{
			var categorylist = comm.getTypeListById(DataConstants.ProductTypeItemID);
			ViewData["type"] = id;
			return View(categorylist);
		}


		/// <summary>
		/// Prepares an unsaved PublichInformation for the web-shop publish form, preset with the
		/// chosen category id and the WebShop info type. The dropdowns preselect fixed ids.
		/// </summary>
		[Authorize]
		public ActionResult WebShop(string id)
		{
		
			IEnumerable PromotionTypelist = comm.getTypeListByIdForDropDownList(DataConstants.PromotionTypeItemID);
			
			// The fourth SelectList argument is the selected value and is compared against each
			// item's Id.
			ViewBag.PromotionType = new SelectList(PromotionTypelist, "Id", "Name", "288602C8-094D-445B-B51F-52FCA8A9551C");
			
			IEnumerable SourceTypelist = comm.getTypeListByIdForDropDownList(DataConstants.SourceTypeItemID);
			ViewBag.SourceList = new SelectList(SourceTypelist, "Id", "Name", "FF2BB1F4-E4D7-43D7-9454-B478462993F7");
		
			ViewData["categoryName"] = comm.getCategroyLine(id);

			PublichInformation publichInformation = new PublichInformation();
			publichInformation.ItemDeitalID = id;
			publichInformation.InfoType = DataConstants.WebShop;
			// Placeholder text placed in Other; the form posts it back as entered unless the user
			// replaces it.
			publichInformation.Other = "输入赠品名称";

			// The user key rendered to the view has the same string form that UpLoad and Release
			// use as the PicNameDictionary key.
			ViewBag.UserKey = Membership.GetUser().ProviderUserKey.ToString ();
			ViewData["type"]=DataConstants.WebShop;
			return View(publichInformation);
		}
		/// <summary>
		/// Like WebShop but for entity shops: no source dropdown, and InfoType and "type" are
		/// EntityShop.
		/// </summary>
		[Authorize]
		public ActionResult EntityShop(string id)
		{
			IEnumerable PromotionTypelist = comm.getTypeListByIdForDropDownList(DataConstants.PromotionTypeItemID);
			ViewBag.PromotionType = new SelectList(PromotionTypelist, "Id", "Name", "288602C8-094D-445B-B51F-52FCA8A9551C");

			ViewData["categoryName"] = comm.getCategroyLine(id);

			PublichInformation publichInformation = new PublichInformation();
			publichInformation.ItemDeitalID = id;
			publichInformation.InfoType = DataConstants.EntityShop;
			publichInformation.Other = "输入赠品名称";
			ViewBag.UserKey = Membership.GetUser().ProviderUserKey.ToString();
			ViewData["type"]=DataConstants.EntityShop;
			return View(publichInformation);
		}

		/// <summary>
		/// typeId is only echoed back to the view; the category query is not filtered by it.
		/// </summary>
		public ActionResult ProductList(string categoryId, int? typeId, string sortOrder, int? page = 1)
		{
			ViewData["ProductMenu"] = comm.getProductCategoryList();
			
			// Shows an empty name when categoryId matches no detail row. On a match the lookup
			// query runs twice.
			ViewData["CategoryName"] = db.SysItemDetials.FirstOrDefault (q=>q.ItemDeitalID == categoryId)!=null? db.SysItemDetials.FirstOrDefault (q=>q.ItemDeitalID == categoryId).itemDetialName : "";
			ViewData["categoryId"] = categoryId;
			ViewData["typeId"] = typeId.HasValue ? typeId.ToString() : "";

			var resultList = comm.getProductListByCategory(categoryId);
			// The link toggles the sort: when the current order is "Date" (oldest first) it offers
			// "Date desc", otherwise it offers "Date". Any value other than "Date", including
			// null, sorts newest first below.
			ViewBag.DateSortParm = sortOrder == "Date" ? "Date desc" : "Date";


			switch (sortOrder)
			{
				case "Date":
					resultList = resultList.OrderBy(s => s.PublishDate);
					break;

				default:
					resultList = resultList.OrderByDescending(s => s.PublishDate);
					break;
			}
			// With 12 per page and page 3 requested, items 25 to 36 are shown; a null page becomes
			// page 1.
			const int itemsPerPage = 12;
			int currentPage = page ?? 1;

			var productsList = resultList.ToPagedList(currentPage, itemsPerPage);
			// Ajax callers get only the _SearchList partial so the list can be replaced in place.
			if (Request.IsAjaxRequest())
			{
				return PartialView("_SearchList", productsList);
			}
			return View(productsList);
		}

		/// <summary>
		/// PromotionType chooses the column matched against PromotionTypeId: "main" uses
		/// PromotionType, "sidle" uses AreaType, and any other value returns 404 before any query
		/// runs.
		/// </summary>
		public ActionResult MoreList(string PromotionType, string PromotionTypeId, int? typeId, string sortOrder, int? page = 1)
		{
		
			ViewData["ProductMenu"] = comm.getProductCategoryList();
			ViewData["CategoryName"] = db.SysItemDetials.FirstOrDefault (q=>q.ItemDeitalID == PromotionTypeId)!=null? db.SysItemDetials.FirstOrDefault (q=>q.ItemDeitalID == PromotionTypeId).itemDetialName : "";
			ViewData["PromotionType"] = PromotionType;
			ViewData["PromotionTypeId"] = PromotionTypeId;
			ViewData["typeId"] = typeId.HasValue ? typeId.ToString() : "";
			IQueryable<PublichInformation> resultList = null;
			switch (PromotionType)
			{
				case "main":
					resultList = db.PublichInformations.Where(q => q.PromotionType == PromotionTypeId);
					break;
				case "sidle":
					resultList = db.PublichInformations.Where(q => q.AreaType == PromotionTypeId);
					break;
				default:
					return HttpNotFound();
			}

			// Unlike ProductList, a supplied typeId narrows the results to that InfoType.
			if (typeId != null)
			{
				resultList = resultList.Where(q => q.InfoType == typeId);
			}
			 
			ViewBag.DateSortParm = sortOrder == "Date" ? "Date desc" : "Date";


			switch (sortOrder)
			{
				case "Date":
					resultList = resultList.OrderBy(s => s.PublishDate);
					break;

				default:
					resultList = resultList.OrderByDescending(s => s.PublishDate);
					break;
			}

			const int itemsPerPage = 12;
			int currentPage = page ?? 1;

			var productsList = resultList.ToPagedList(currentPage, itemsPerPage);
			if (Request.IsAjaxRequest())
			{
				return PartialView("_SearchList", productsList);
			}
			return View(productsList);
		}
		 
		 

		/// <summary>
		/// The model is null when no item has this id. The empty review carries the item id so the
		/// comment form can post it back.
		/// </summary>
		public ActionResult ProductDetails(string id)
		{
			ViewData["ProductMenu"] = comm.getProductCategoryList();


			var informationReview = new InformationReview()
			{
				InformationID = id
			};

			ViewData["InformationReview"] = informationReview;

			return View(db.PublichInformations.FirstOrDefault(e => e.InformationID == id));
		}

		/// <summary>
		/// Reads the item id and review text straight from the form rather than from bound
		/// parameters. Nothing is saved when the id is empty, and every path redirects back to the
		/// GET details page.
		/// </summary>
		[HttpPost]
		public ActionResult ProductDetails()
		{
			ViewData["ProductMenu"] = comm.getProductCategoryList();

			string InformationID = Request.Form["InformationID"];

			if (ModelState.IsValid)
			{
				if (!string.IsNullOrEmpty(InformationID))
				{
					string reviewContent = Request.Form["reviewContent"];

					var review = new InformationReview()
					{
						InformationID = InformationID,
						ReviewID = Guid.NewGuid().ToString(),
						ReViewContent = reviewContent,
						CreateDate = DateTime.Now
					};

					// Anonymous reviewers get the fixed guest nickname and no UserID; members get
					// their user name and key.
					var user = Membership.GetUser();

					//非会员评论
					if (user == null) { review.NickName = "游客"; }
					else 
					{ 
						review.NickName = user.UserName; 
						review.UserID = user.ProviderUserKey.ToString(); 
					} 


					// A DbEntityValidationException is swallowed, so an invalid review is dropped
					// without a message; other exceptions still propagate.
					try { db.InformationReviews.Add(review); db.SaveChanges(); }
					catch (DbEntityValidationException) { }
				}
			}

			return RedirectToAction("ProductDetails", new { id = InformationID });
		}

		[Authorize]
		[HttpPost]
		public ActionResult UpLoad(HttpPostedFileBase filedata)
		{
			// Uploads are tracked per member, so this key ties the saved files to the later
			// Release or delete call.
			string userIdStr = Membership.GetUser().ProviderUserKey.ToString();

			// A 17-digit millisecond timestamp is the base file name shared by every size copy of
			// this upload.
			string thumbnailId = DateTime.Now.ToString("yyyyMMddHHmmssfff");
			initImgPoth();
			var list = conlist.getImgConfigList();
			// One JPEG is written per configured size folder, all under the same name.
			foreach (var img in list)
			{
				SavePicFormat(img.foldname, thumbnailId, img.width, img.height, filedata);
			}

			// The dictionary is static and shared by all requests, so access is serialized. A new
			// entry starts as "name.jpg," and later uploads append after it.
			lock (PicNameDictionary)
			if (PicNameDictionary.ContainsKey(userIdStr))
			{
				PicNameDictionary[userIdStr] = PicNameDictionary[userIdStr]
					+ thumbnailId + ".jpg" + ",";
			}
			else
			{
				PicNameDictionary.Add(userIdStr, thumbnailId + ".jpg" + ",");
			}
			return new EmptyResult();
		}
		
		/// <summary>
		/// 生成指定格式(大小)的图片
		/// </summary>
		/// <param name="folder">保存路径名</param>
		/// <param name="thumbnail_id">id</param>
		/// <param name="target_width">目标宽度</param>
		/// <param name="target_height">目标高度</param>
		/// <param name="jpeg_image_upload"></param>
		private void SavePicFormat(string folder, string thumbnail_id, int target_width, int target_height, HttpPostedFileBase jpeg_image_upload)
		{
			// Scales the upload to fit inside the target box with its aspect ratio kept, centers
			// it on a white canvas of exactly target_width by target_height, and saves it as
			// thumbnail_id.jpg in the given folder.
			initImgPoth();
			System.Drawing.Image image = null;
			Bitmap final = null;
			Graphics graphic = null;
			try
			{
				//-- read arriving jpeg image to an Image object				
				image = System.Drawing.Image.FromStream(jpeg_image_upload.InputStream);

				//-- 获取原始图片的高度和宽度
				int image_width = image.Width;
				int image_height = image.Height;

				var target_aspect_ratio = (float)target_width / (float)target_height;
				var image_aspect_ratio = (float)image_width / (float)image_height;

				int canvas_width;
				int canvas_height;

				// Example: a 200x100 target (ratio 2) and a 400x400 image (ratio 1). The target is
				// wider, so the canvas is 100 high and floor(1*100)=100 wide, and the x offset is
				// (200-100)/2=50.
				if (target_aspect_ratio > image_aspect_ratio)
				{
					canvas_height = target_height;
					canvas_width = (int)Math.Floor(image_aspect_ratio * target_height);
				}
				else
				{
					canvas_height = (int)Math.Floor(target_width / image_aspect_ratio);
					canvas_width = target_width;
				}

				// Clamps the computed size so the drawn image never exceeds the target box.
				canvas_width = canvas_width > target_width ? target_width : canvas_width;
				canvas_height = canvas_height > target_height ? target_height : canvas_height;

				//-- define new bitmap width,height
				final = new Bitmap(target_width, target_height);
				string foldPath = Server.MapPath("~/" + ImgHelper.ImgRootUrl + folder + "/");
				//-- define a Graphic var
				graphic = Graphics.FromImage(final);
				//-- fill a rectangle with specific color and size 
				using (SolidBrush brush = new SolidBrush(Color.White))
					graphic.FillRectangle(brush, new Rectangle(0, 0, target_width, target_height));

				var image_offset_x = (target_width - canvas_width) / 2;
				var image_offset_y = (target_height - canvas_height) / 2;
				//-- set rendering properties
				graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;


				// offsetX,offsetY来实现等比例缩放
				graphic.DrawImage(image, image_offset_x, image_offset_y, canvas_width, canvas_height);

				//-- 保存文件
				final.Save(foldPath + thumbnail_id + ".jpg", ImageFormat.Jpeg);
				// The id is written once per size folder, so UpLoad's response body holds it
				// repeated once per configured size.
				Response.Write(thumbnail_id);
			}
			finally
			{
				// The bitmap, graphics and source image are released even when loading or saving
				// throws; the exception still reaches UpLoad.
				if (final != null)
					final.Dispose();

				if (graphic != null)
					graphic.Dispose();

				if (image != null)
					image.Dispose();
			}
		}


		/// <summary>
		/// 生成图片(预览图)
		/// </summary>
		private void GenerationThumbnail(HttpPostedFileBase jpeg_image_upload, string thumbnail_id)
		{
			// Same fit-and-center scaling as SavePicFormat, but with a fixed 100x100 box, a black
			// background, and output directly under the image root rather than a size folder.
			initImgPoth();
			Image srcImage = null;
			Image image = null;
			Bitmap outBmp = null;
			Graphics graphic = null;
			MemoryStream ms = null;

			try
			{
				//-- file stream
				image = Image.FromStream(jpeg_image_upload.InputStream);

				//-- 获取原始图片的高度和宽度
				int image_width = image.Width;
				int image_height = image.Height;

				// 设置最终保存的图片的长宽
				var target_width = 100;
				var target_height = 100;

				int canvasWidth, canvasHeight;
				float aspectRatio = (float)target_width / (float)target_height;
				float orginalImageRatio = (float)image_width / (float)image_height;

				if (aspectRatio > orginalImageRatio)
				{
					canvasHeight = target_height;
					canvasWidth = (int)Math.Floor(orginalImageRatio * target_height);
				}
				else
				{
					canvasHeight = (int)Math.Floor(target_width / orginalImageRatio);
					canvasWidth = target_width;
				}

				canvasWidth = canvasWidth > target_width ? target_width : canvasWidth;
				canvasHeight = canvasHeight > target_height ? target_height : canvasHeight;

				//-- define new bitmap width,height
				outBmp = new Bitmap(target_width, target_height);
				//-- define a Graphic var
				graphic = Graphics.FromImage(outBmp);
				//-- fill a rectangle with specific color and size 
				graphic.FillRectangle(new SolidBrush(Color.Black), new Rectangle(0, 0, target_width, target_height));

				// offsetX,offsetY来实现等比例缩放
				var offsetX = (target_width - canvasWidth) / 2;
				var offsetY = (target_height - canvasHeight) / 2;

				//-- set rendering properties
				graphic.InterpolationMode = InterpolationMode.HighQualityBicubic;

				//-- draw image
				graphic.DrawImage(image, offsetX, offsetY, canvasWidth, canvasHeight);

				ms = new MemoryStream();
				string imgPath = Server.MapPath("~" + ImgHelper.ImgRootUrl);
				outBmp.Save(ms, ImageFormat.Jpeg);

				outBmp.Save(imgPath + thumbnail_id + ".jpg", ImageFormat.Jpeg);

				Response.StatusCode = 200;
				Response.Write(thumbnail_id);
			}
			catch
			{
				Response.StatusCode = 500;
				Response.Write("An error occured");
				Response.End();
			}
			finally
			{
				if (outBmp != null)
					outBmp.Dispose();

				if (graphic != null)
					graphic.Dispose();

				if (image != null)
					image.Dispose();

				if (srcImage != null)
					srcImage.Dispose();
				// Runs on both the success and failure paths, so the response is ended whatever
				// happened above.
				Response.End();
			}


		}


		/// <summary>
		/// Deletes an uploaded picture only if the name is in the caller's own entry. Prepending a
		/// comma makes the match whole-name: for the entry "ab.jpg,", the id "b.jpg" is searched as
		/// ",b.jpg," and is not found.
		/// </summary>
		[AcceptVerbs(HttpVerbs.Post)]
		public ActionResult DeletePic(string id)
		{
			initImgPoth();
			MembershipUser userInfo = Membership.GetUser();
			string userId = userInfo.ProviderUserKey.ToString();
			//只删除自己上传的图片
			lock (PicNameDictionary)
			if (!PicNameDictionary.ContainsKey(userId) || !("," + PicNameDictionary[userId]).Contains("," + id + ","))
			{
				return new EmptyResult();
			}
			var list = conlist.getImgConfigList();
			foreach (var img in list)
			{
				// Removes the copy in every configured size folder, mirroring how UpLoad created
				// them.
				DeletePic(img.foldname, id);
			}
			lock (PicNameDictionary)
			if (PicNameDictionary.ContainsKey(userId))
			{
				// Drops the name together with its trailing comma so the entry keeps the "name,"
				// format.
				PicNameDictionary[userId] = PicNameDictionary[userId].Replace(id + ",", "");
			}
			return new EmptyResult();
		}


		/// <summary>
		/// Release sets "Success" in TempData, so a completed publish keeps its files. Otherwise,
		/// such as an abandoned form, the user's uploaded files are deleted first.
		/// </summary>
		[AcceptVerbs(HttpVerbs.Post)]
		public ActionResult ClearePicDictionary()
		{
			if (TempData["status"] == null || TempData["status"].ToString() != "Success")
			{
				DeleteImgsInDic();
			}

			// The entry is removed in both cases so the next publish starts with no pictures.
			RemovePicDic();
			return new EmptyResult();
		}

		/// <summary>
		/// 删除同时保存的图片
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="picName"></param>
		private void DeletePic(string folder, string picName)
		{
			// Resolves the full path and returns without deleting when it falls outside the size
			// folder, such as a name containing "..". The trailing separator on the prefix stops a
			// sibling folder like "big2" from matching "big". A missing file is ignored.
			initImgPoth();
			string folderPath = Path.GetFullPath(Server.MapPath("~/" + ImgHelper.ImgRootUrl + folder + "/"));
			string folderPrefix = folderPath.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
			string picFile = Path.GetFullPath(Path.Combine(folderPrefix, picName));
			if (!picFile.StartsWith(folderPrefix, StringComparison.OrdinalIgnoreCase))
			{
				return;
			}
			if (System.IO.File.Exists(picFile))
			{
				System.IO.File.Delete(picFile);
			}
		}

		[Authorize]
		[HttpPost]
        public ActionResult Release(PublichInformation publichInformation)
        {
			

			// On failure the user is sent to the error page and nothing is saved.
			if (ModelState.IsValid)
			{
				MembershipUser user = Membership.GetUser();
				string faceRadio = Request.Form["faceRadio"];
				
				// Id, date, publisher and status are set on the server, overriding anything posted
				// for them.
				publichInformation.InformationID = Guid.NewGuid().ToString();
				publichInformation.PublishDate = DateTime.Now;
				publichInformation.PublishID = user.ProviderUserKey.ToString();
				publichInformation.Status = 1;//正常状态
				publichInformation.MapUrl = faceRadio;//地图src
				// Captures the user's current uploads as XML; the dictionary entry stays until
				// ClearePicDictionary removes it.
				publichInformation.PictureShow = getPicListXml();//图片集
				db.PublichInformations.Add(publichInformation);
				db.SaveChanges();

				// Tells ClearePicDictionary that these files now belong to a saved record and must
				// be kept.
				TempData["status"] = "Success";


				return RedirectToAction("ReleaseSuccess",new {id=publichInformation.InformationID});
			}


			return RedirectToAction("ReleaseErroy");
        }

		/// <summary>
		/// The model is null when the id matches no publication.
		/// </summary>
		public ActionResult ReleaseSuccess(string id)
		{
			var p = db.PublichInformations.FirstOrDefault(q => q.InformationID == id);
			return View(p);
		}

		public ActionResult ReleaseErroy()
		{
			return View();
		}
		/// <summary>
		/// 获取上传图片名称列表
		/// </summary>
		/// <returns></returns>
		private string getPicListXml()
		{
			// Produces "<imgs><filename>a.jpg</filename><filename>b.jpg</filename></imgs>" from
			// "a.jpg,b.jpg,". With no entry or an empty one it returns "<imgs></imgs>".
			MembershipUser user = Membership.GetUser();
			string userId = user.ProviderUserKey.ToString();

			StringBuilder picXml = new StringBuilder();
			picXml.Append("<imgs>");

			lock (PicNameDictionary)
			if (PicNameDictionary.ContainsKey(userId) && PicNameDictionary[userId] != "")
			{
				string[] picNames = PicNameDictionary[userId].Split(',');
				foreach (var picName in picNames)
				{
					// Splitting on the trailing comma leaves a final empty string, which is
					// skipped here.
					if (picName != "")
					{
						picXml.Append(string.Format("<filename>{0}</filename>", picName));
					}
				}
			}

			picXml.Append("</imgs>");
			return picXml.ToString();
		}

		/// <summary>
		/// Deletes every size copy of each name in the user's entry but leaves the entry itself;
		/// RemovePicDic clears it.
		/// </summary>
		public void DeleteImgsInDic()
		{
			initImgPoth();
			MembershipUser user = Membership.GetUser();
			string userId = user.ProviderUserKey.ToString();

			lock (PicNameDictionary)
			if (PicNameDictionary.ContainsKey(userId) && PicNameDictionary[userId] != "")
			{
				string[] picNames = PicNameDictionary[userId].Split(',');
				foreach (var picName in picNames)
				{
					if (picName != "")
					{
						var list = conlist.getImgConfigList();
						foreach (var img in list)
						{
							DeletePic(img.foldname,  picName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Removing a key that is not present does nothing, so calling this without uploads is
		/// harmless.
		/// </summary>
		public void RemovePicDic()
		{
			MembershipUser user = Membership.GetUser();
			string userId = user.ProviderUserKey.ToString();
			lock (PicNameDictionary)
			PicNameDictionary.Remove(userId);
		}




		#region CreateNewKEditor

		/// <summary>
		/// Editor upload handler that accepts either a raw request body named by a
		/// Content-Disposition header or a posted form file. It checks size and extension, saves
		/// under a dated folder, and answers with a single-quoted object string holding err and
		/// msg.
		/// </summary>
		[HttpPost]
		public ActionResult XhUpload(HttpPostedFileBase fileData)
		{
			initImgPoth();
			XhUpLoadHelper xhHelp = new XhUpLoadHelper();

			Response.Charset = "UTF-8";
			//允许上传文件目录地址
			string allowPath = ImgHelper.ImgRootUrl;
			//存储文件夹类型方式1年月日,2年月,3扩展名
			int allowclass = 1;
			//允许上传文件大小2*1024*1024
			int allowSize = 2097152;
			//允许上传文件类型逗号隔开
			string allowType = "txt,rar,zip,jpg,jpeg,gif,png,swf,wmv,avi,wma,mp3,mid";
			//控件数量
			int uploadNum = 2;
			//立即操作
			string immediate = Request.QueryString["immediate"];





			//第一步，根据http请求头判断是是否传入文件流
			byte[] byteArray;
			string filename = "";
			string Content_Disposition = Request.ServerVariables["HTTP_CONTENT_DISPOSITION"];
			string err = "";
			// Defaults to an empty quoted string so the reply still has a msg value when an error
			// is set.
			string msg = "''";
			if (Content_Disposition != null)//流提交
			{
				// In stream mode the whole request body is the file, and its name comes from the
				// header's quoted filename, URL-decoded.
				byteArray = Request.BinaryRead(Request.TotalBytes);
				//获取上传文件的名称
				filename = Server.UrlDecode(Regex.Match(Content_Disposition, "filename=\"(.+?)\"").Groups[1].Value);
			}
			else//表单提交
			{

				filename = fileData.FileName;
				byteArray = new byte[fileData.ContentLength];
				var stream = fileData.InputStream;
				stream.Read(byteArray, 0, fileData.ContentLength);
				stream.Close();
			}
			// 2097152 bytes is 2*1024*1024; an empty body and an oversized one are both rejected
			// before the extension check.
			if (byteArray.Length == 0)
			{
				err = "无数据提交";
			}
			else if (byteArray.Length > allowSize)
			{
				err = "文件大小超过" + allowSize + "字节";
			}
			else
			{
				//第三步，检查允许上传文件类型
				string fileext = xhHelp.GetFileExt(filename);
				// Wrapping both sides in commas forces a whole-token match: "jpg" matches ",jpg,",
				// while "pg" fails because ",pg," is absent.
				if (("," + allowType + ",").IndexOf("," + fileext + ",") < 0)
				{
					err = "上传文件扩展名必需为：" + allowType;
				}
				else
				{

					//第二步，根据文件分类规则组合服务器存放路径
					string savepath;
					string savename;
					// allowclass is fixed at 1, so the default branch always applies and files go
					// into a "day_" folder named by the yyMMdd date.
					switch (allowclass)
					{
						case 2:
							savepath = "month_" + DateTime.Now.ToString("yyMM");
							break;
						case 3:
							savepath = "ext_" + fileext;
							break;
						default:
							savepath = "day_" + DateTime.Now.ToString("yyMMdd");
							break;
					}
					savepath = allowPath + savepath + "/";

					//第四步，构造新的文件名称：yyyyMMddhhmmss + 随机数 + 扩展名
					Random random = new Random(DateTime.Now.Millisecond);
					// "hh" is the 12-hour clock, and the random suffix runs from 0 to 9999, seeded
					// from the current millisecond.
					savename = DateTime.Now.ToString("yyyyMMddhhmmss") + random.Next(10000) + "." + fileext;

					string savefilename = savepath + savename;

					try
					{
						xhHelp.CreateFolder(Server.MapPath("~/" + savepath));
						FileStream fs = new FileStream(Server.MapPath("~/" + savefilename), FileMode.Create, FileAccess.Write);
						fs.Write(byteArray, 0, byteArray.Length);
						fs.Flush();
						fs.Close();
					}
					catch (Exception ex)
					{
						// A write failure sets err from the exception, but msg is still built
						// below with the intended path.
						err = ex.Message;
					}

					// When the query string asks for immediate handling, the returned path is
					// prefixed with "!".
					if (immediate == "1")
						savefilename = "!" + savefilename;
					savefilename = xhHelp.jsonString(savefilename);
					// uploadNum is fixed at 2, so the reply always uses the object form, with a
					// url starting with "/", the original local name and id '1'.
					if (uploadNum == 1)
					{
						msg = "'" + savefilename + "'";
					}
					else
					{
						msg = "{'url':'/" + savefilename + "','localname':'" + xhHelp.jsonString(filename) + "','id':'1'}";
					}
				}
			}
			byteArray = null;

			return Content("{'err':'" + xhHelp.jsonString(err) + "','msg':" + msg + "}");
		}


		#endregion
	}
}
