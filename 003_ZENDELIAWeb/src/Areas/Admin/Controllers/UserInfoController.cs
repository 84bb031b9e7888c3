/*
 * Gives administrators list, view, create, edit and delete pages for SysUserInfo records, all
 * through the single database context held in db and released in Dispose. Index sorts and pages
 * the records. Details replaces the stored user-type id with its display name. The Create and Edit
 * pages, and any POST that fails validation, rebuild the same two dropdowns before rendering:
 * profile ids, and user types read from SysItemDetials under a fixed ItemID. POSTs that pass
 * validation save and redirect to Index.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using zendelia.Data.Entities;
using zendelia.Data;
using Webdiyer.WebControls.Mvc;

namespace ZENDELIA.Web.Areas.Admin.Controllers
{
    public class UserInfoController : Controller
    {
        /// <summary>
        /// One context per controller instance serves every query and save in this class.
        /// </summary>
        private zendelia.Data.KXCXWDBContext db = new zendelia.Data.KXCXWDBContext();

        // GET: /Admin/UserInfo/
        public ViewResult Index(string sortOrder, int? page = 1)
        {
            // Toggles the header links. An empty sortOrder means name ascending, so the name link
            // offers "Name desc". Any other value makes it offer "", which returns to ascending.
            // For example, sortOrder "Date" gives NameSortParm "" and DateSortParm "Date desc".
            ViewBag.NameSortParm = String.IsNullOrEmpty(sortOrder) ? "Name desc" : "";
            ViewBag.DateSortParm = sortOrder == "Date" ? "Date desc" : "Date";

            // Ordering is added to this query before paging, so the page is cut from the sorted
            // sequence.
            var userinfos = from s in db.SysUserInfoes
                            select s;
            switch (sortOrder)
            {
                case "Name desc":
                    userinfos = userinfos.OrderByDescending(s => s.UserName);
                    break;
                case "Date":
                    userinfos = userinfos.OrderBy(s => s.RegistrDate);
                    break;
                case "Date desc":
                    userinfos = userinfos.OrderByDescending(s => s.RegistrDate);
                    break;
                // Also catches null, empty and any unrecognised sortOrder.
                default:  // Name ascending 
                    userinfos = userinfos.OrderBy(s => s.UserName);
                    break;
            }
            // With two records per page, page 3 holds the fifth and sixth records in sort order; a
            // null page falls back to 1.
            int pageSize = 2;//允许的最大记录条数
            return View(userinfos.ToPagedList(page ?? 1, pageSize));
        }

        // GET: /Admin/UserInfo/Details/5

        public ActionResult Details(string id)
        {
            var sysuserinfo = db.SysUserInfoes.Find(id);
            if (sysuserinfo == null) return HttpNotFound();
            // UserType holds an ItemDeitalID. The name replaces it only for display, because no
            // SaveChanges follows. If no detail matches, the raw id is shown.
            SysItemDetial m = db.SysItemDetials.Where(q => q.ItemDeitalID == sysuserinfo.UserType).FirstOrDefault();
            if (m != null) sysuserinfo.UserType = m.itemDetialName;
            return View(sysuserinfo);
        }

        // GET: /Admin/UserInfo/Create

        public ActionResult Create()
        {
            // Profile UserIDs serve as both the value and the text of each option.
            ViewBag.UserID = new SelectList(db.SysUserProfiles, "UserID", "UserID");
            //查询用户类型
            var SysItemDetial = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList();
            var userTypes = SysItemDetial.Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            // Preselects a fixed detail id as the default user type.
            ViewBag.userTypeDropdownlist = new SelectList(userTypes, "Id", "Name", "C862523F-1034-4473-B306-3B3EDB876F77");
            return View();
        }

        // POST: /Admin/UserInfo/Create

        [HttpPost]
        public ActionResult Create(SysUserInfo sysuserinfo)
        {
            if (ModelState.IsValid)
            {
                // The key and registration time are set here and overwrite any posted values.
                sysuserinfo.UserID = Guid.NewGuid().ToString();
                sysuserinfo.RegistrDate = DateTime.Now;
                db.SysUserInfoes.Add(sysuserinfo);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            // ViewBag does not survive the request, so the dropdowns are rebuilt with the posted
            // values selected.
            ViewBag.UserID = new SelectList(db.SysUserProfiles, "UserID", "UserID", sysuserinfo.UserID);
            //查询用户类型
            var SysItemDetial = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList();
            var userTypes = SysItemDetial.Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.userTypeDropdownlist = new SelectList(userTypes, "Id", "Name", sysuserinfo.UserType);
            return View(sysuserinfo);
        }

        // GET: /Admin/UserInfo/Edit/5

        public ActionResult Edit(string id)
        {
            SysUserInfo sysuserinfo = db.SysUserInfoes.Find(id);
            if (sysuserinfo == null) return HttpNotFound();
            // Both password fields start with the stored value.
            sysuserinfo.ConfirmPassword = sysuserinfo.UserPwd;
            ViewBag.UserID = new SelectList(db.SysUserProfiles, "UserID", "UserID", sysuserinfo.UserID);
            //查询用户类型
            var SysItemDetial = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList();
            var userTypes = SysItemDetial.Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.userTypeDropdownlist = new SelectList(userTypes, "Id", "Name", sysuserinfo.UserType);
            return View(sysuserinfo);
        }

        // POST: /Admin/UserInfo/Edit/5

        [HttpPost]
        public ActionResult Edit(SysUserInfo sysuserinfo)
        {
            if (ModelState.IsValid)
            {
                // Marking the posted object Modified writes every mapped property from the posted
                // values.
                db.Entry(sysuserinfo).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            ViewBag.UserID = new SelectList(db.SysUserProfiles, "UserID", "UserID", sysuserinfo.UserID);
            //查询用户类型
            var SysItemDetial = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList();
            var userTypes = SysItemDetial.Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.userTypeDropdownlist = new SelectList(userTypes, "Id", "Name", sysuserinfo.UserType);
            return View(sysuserinfo);
        }

        // POST: /Admin/UserInfo/Delete/5

        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(string id)
        {
            SysUserInfo sysuserinfo = db.SysUserInfoes.Find(id);
            // A missing record just returns to the list, so deleting an already removed id does
            // nothing.
            if (sysuserinfo == null) return RedirectToAction("Index");
            db.SysUserInfoes.Remove(sysuserinfo);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the context before the base controller is disposed.
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
