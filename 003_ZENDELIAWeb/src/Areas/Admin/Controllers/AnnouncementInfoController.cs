/*
 * ASP.NET MVC admin controller for announcement records, working through one Entity Framework
 * context held for the controller's lifetime. Index sorts by creation date and returns one page of
 * results. Details swaps the stored creator and item ids for display names before rendering. The
 * Create and Edit GET actions fill ViewBag select lists; their POST actions save and redirect to
 * Index, or rebuild the same lists and show the form again when validation fails. Delete removes a
 * record by key, and Dispose releases the context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using zendelia.Data;
using zendelia.Data.Entities;
using System.Data.SqlClient;
using Webdiyer.WebControls.Mvc;
using System.Data.Entity;

namespace ZENDELIA.Web.Areas.Admin.Controllers
{
    public class AnnouncementInfoController : Controller
    {
        /// <summary>
        /// Shared by every action of one controller instance and released in Dispose.
        /// </summary>
        private KXCXWDBContext db = new KXCXWDBContext();

        //
        // GET: /Admin/AnnouncementInfo/
        public ViewResult Index(string sortOrder, int? page = 1)
        {
            // The link toggles the order: when the current sort is "Date" it offers "Date desc";
            // any other value, including null, offers "Date".
            ViewBag.DateSortParm = sortOrder == "Date" ? "Date desc" : "Date";
            var announcementinfoes = from s in db.AnnouncementInfoes
                                     select s;
            // Only "Date desc" sorts newest first. "Date", null and unknown values all sort
            // ascending by CreateDate, so pages always come out in a fixed order.
            switch (sortOrder)
            {
                case "Date desc":
                    announcementinfoes = announcementinfoes.OrderByDescending(s => s.CreateDate);
                    break;
                default:
                    announcementinfoes = announcementinfoes.OrderBy(s => s.CreateDate);
                    break;
            }

            // Two rows per page, so 5 announcements give 3 pages and page 3 holds one row.
            int pageSize = 2;//每页显示的条数

            // The default of 1 covers a missing parameter, but an empty query value can still bind
            // null.
            int pageNum = page ?? 1;//判断是否为空，若为空则为1
            return View(announcementinfoes.ToPagedList(pageNum, pageSize));//返回分页过的结果集
        }

        //
        // GET: /Admin/AnnouncementInfo/Details/5

        public ViewResult Details(string id)
        {
            AnnouncementInfo announcementinfo = db.AnnouncementInfoes.Find(id);


            // This overwrites the tracked entity's CreatePersonID with the user's name for display
            // only; nothing here calls SaveChanges.
            SysUserInfo sysuserinfo = db.SysUserInfoes.FirstOrDefault(q => q.UserID == announcementinfo.CreatePersonID);
            announcementinfo.CreatePersonID = sysuserinfo.UserName;

            // ItemID is replaced in the same way by the item detail's name.
            SysItemDetial SysItemDetial = db.SysItemDetials.FirstOrDefault(q => q.ItemDeitalID == announcementinfo.ItemID);
            announcementinfo.ItemID = SysItemDetial.itemDetialName;

            return View(announcementinfo);
        }


        
          //
          // GET: /Admin/AnnouncementInfo/Create

        public ActionResult Create()
        {
            ViewBag.CreatePersonID = new SelectList(db.SysUserInfoes, "UserID", "UserName");
           
            ViewBag.AnnouncementID = new SelectList(db.AnnouncementInfoes, "AnnouncementID", "AnnouncementID");
            // ToList runs the filtered query first, so the projection to an anonymous type runs in
            // memory over the details under that one parent ItemID.
            var itemTypes = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList().Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.itemTypelist = new SelectList(itemTypes, "Id", "Name", "C862523F-1034-4473-B306-3B3EDB876F77");
            return View();

        }

        //
        // POST: /Admin/AnnouncementInfo/Create

        [HttpPost]
        public ActionResult Create(AnnouncementInfo announcementinfo)
        {
            if (ModelState.IsValid)
            {
                // The server assigns the key and the current local time, replacing any posted
                // values.
                announcementinfo.AnnouncementID = Guid.NewGuid().ToString();
                announcementinfo.CreateDate = DateTime.Now;
                db.AnnouncementInfoes.Add(announcementinfo);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            // Lists are rebuilt with the posted selections so the redisplayed form keeps the
            // user's choices.
            ViewBag.CreatePersonID = new SelectList(db.SysUserInfoes, "UserID", "UserName", announcementinfo.CreatePersonID);
            var itemTypes = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList().Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.itemTypelist = new SelectList(itemTypes, "Id", "Name", announcementinfo.ItemID);
            return View(announcementinfo);
        }
        
        //
        // GET: /Admin/AnnouncementInfo/Edit/5
 
        public ActionResult Edit(string id)
        {
            AnnouncementInfo announcementinfo = db.AnnouncementInfoes.Find(id);
            ViewBag.AnnouncementID = new SelectList(db.AnnouncementInfoes, "AnnouncementID", "AnnouncementID", announcementinfo.AnnouncementID);
            var itemTypes = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList().Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            // Preselects the same fixed entry that the Create form uses.
            ViewBag.itemTypelist = new SelectList(itemTypes, "Id", "Name", "C862523F-1034-4473-B306-3B3EDB876F77");
            return View(announcementinfo);
        }

        //
        // POST: /Admin/AnnouncementInfo/Edit/5

        [HttpPost]
        public ActionResult Edit(AnnouncementInfo announcementinfo)
        {
            if (ModelState.IsValid)
            {
                // Marks every mapped column as changed, so the posted form must carry back
                // AnnouncementID and CreateDate, or those columns get overwritten.
                db.Entry(announcementinfo).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            ViewBag.AnnouncementID = new SelectList(db.AnnouncementInfoes, "AnnouncementID", "AnnouncementID", announcementinfo.AnnouncementID);
            var itemTypes = db.SysItemDetials.Where(q => q.ItemID == "52FF4ABB-CE8E-44C8-AF97-87D811A99866").ToList().Select(c => new { Name = c.itemDetialName, Id = c.ItemDeitalID });
            ViewBag.itemTypelist = new SelectList(itemTypes, "Id", "Name", announcementinfo.ItemID);
            return View(announcementinfo);
        }

        //
        // POST: /Admin/AnnouncementInfo/Delete/5
 
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Delete(string id)
        {
            AnnouncementInfo announcementinfo = db.AnnouncementInfoes.Find(id);
            // An unknown id just returns to the list.
            if (announcementinfo == null) return RedirectToAction("Index");
            db.AnnouncementInfoes.Remove(announcementinfo);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }

    }
}
