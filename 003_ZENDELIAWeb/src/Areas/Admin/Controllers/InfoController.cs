/*
 * Admin MVC controller for listing, viewing, creating, editing and deleting PublichInformation
 * records, all through one KXCXWDBContext owned by the controller instance. Index filters by
 * title, sorts by PublishDate and pages the results. Create and Edit fill user and item-detail
 * dropdowns on GET and again when a POST fails validation. Valid POSTs save and then redirect to
 * Index.
 */
namespace ZENDELIA.Web.Areas.Admin.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Web;
	using System.Web.Mvc;
	using zendelia.Data;
	using zendelia.Data.Entities;
	using Webdiyer.WebControls.Mvc;

	public class InfoController : Controller
	{
		private KXCXWDBContext db = new KXCXWDBContext();

		//Index
		public ActionResult Index(string sortOrder, string searchString, int? page = 1)
		{
			// Makes the sort link alternate. If the current order is "Date" (ascending), the next
			// link asks for "Date desc". Since "Date desc" has no case below, it falls to the
			// descending default.
			ViewBag.DateSortParm = (sortOrder == "Date" ? "Date desc" : "Date");

			var list = from s in db.PublichInformations select s;

			if (!string.IsNullOrEmpty(searchString))
			{
				// Both sides are upper-cased, so the title match ignores case. A null or empty
				// search skips the filter.
				list = list.Where(s => s.Title.ToUpper().Contains(searchString.ToUpper()));
			}
			switch (sortOrder)
			{
				case "Date":
					list = list.OrderBy(s => s.PublishDate);
					break;
				default:
					list = list.OrderByDescending(s => s.PublishDate);
					break;
			}

			int pageSize = 15;
			int pageNumber = (page ?? 1);
			// AJAX requests get only the "List" partial, so the page can swap in the table without
			// a full reload.
			if (Request.IsAjaxRequest())
			{
				return PartialView("List", list.ToPagedList(pageNumber, pageSize));
			}
			else
			{
				return View(list.ToPagedList(pageNumber, pageSize));
			}
		}

		// GET: /Admin/Info/Details/5

		public ViewResult Details(string id)
		{
			PublichInformation publichinformation = db.PublichInformations.Find(id);
			return View(publichinformation);
		}

		// GET: /Admin/Info/Create

		public ActionResult Create()
		{
			ViewBag.PublishID = new SelectList(db.SysUserInfoes, "UserID", "UserName");
			ViewBag.AreaType = new SelectList(db.SysItemDetials, "ItemDeitalID", "itemDetialName");
			return View();
		}

		// POST: /Admin/Info/Create

		[HttpPost]
		public ActionResult Create(PublichInformation publichinformation)
		{
			if (ModelState.IsValid)
			{
				db.PublichInformations.Add(publichinformation);
				db.SaveChanges();
				return RedirectToAction("Index");
			}

			// Rebuilds the dropdowns with the posted values preselected, because ViewBag does not
			// survive the request and the form is shown again with its errors.
			ViewBag.PublishID = new SelectList(db.SysUserInfoes, "UserID", "UserName", publichinformation.PublishID);
			ViewBag.AreaType = new SelectList(db.SysItemDetials, "ItemDeitalID", "itemDetialName", publichinformation.AreaType);
			return View(publichinformation);
		}

		// GET: /Admin/Info/Edit/5

		public ActionResult Edit(string id)
		{
			PublichInformation publichinformation = db.PublichInformations.Find(id);
			ViewBag.PublishID = new SelectList(db.SysUserInfoes, "UserID", "UserName", publichinformation.PublishID);
			ViewBag.AreaType = new SelectList(db.SysItemDetials, "ItemDeitalID", "itemDetialName", publichinformation.AreaType);
			return View(publichinformation);
		}

		// POST: /Admin/Info/Edit/5

		[HttpPost]
		public ActionResult Edit(PublichInformation publichinformation)
		{
			if (ModelState.IsValid)
			{
				// Attaches the posted entity as Modified, so every column is written without first
				// loading the row.
				db.Entry(publichinformation).State = System.Data.Entity.EntityState.Modified;
				db.SaveChanges();
				return RedirectToAction("Index");
			}
			ViewBag.PublishID = new SelectList(db.SysUserInfoes, "UserID", "UserName", publichinformation.PublishID);
			ViewBag.AreaType = new SelectList(db.SysItemDetials, "ItemDeitalID", "itemDetialName", publichinformation.AreaType);
			return View(publichinformation);
		}

		// GET: /Admin/Info/Delete/5

		public ActionResult Delete(string id)
		{
			PublichInformation publichinformation = db.PublichInformations.Find(id);
			return View(publichinformation);
		}

		// POST: /Admin/Info/Delete/5

		[HttpPost, ActionName("Delete")]
		public ActionResult DeleteConfirmed(string id)
		{
			// ActionName("Delete") lets this POST share the Delete URL. A different C# name is
			// needed because its signature matches GET Delete.
			PublichInformation publichinformation = db.PublichInformations.Find(id);
			db.PublichInformations.Remove(publichinformation);
			db.SaveChanges();
			return RedirectToAction("Index");
		}

		protected override void Dispose(bool disposing)
		{
			// The context belongs to this controller and is released with it.
			db.Dispose();
			base.Dispose(disposing);
		}
	}
}
