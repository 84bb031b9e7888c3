/*
 * Manages data dictionaries in the admin area: each SysItemInfo header owns a tree of
 * SysItemDetial nodes linked by ItemDeitalPID, where a null parent marks a top-level node.
 * Creating a header also adds a default top-level node, so a new dictionary's tree is never empty.
 * The tree view loads nodes level by level through _AjaxLoading. EditNode renames a node,
 * DeleteNode removes a whole subtree, and CreateDictDetial adds a node beside or beneath a chosen
 * one. Every action works through one shared context that Dispose releases.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using zendelia.Business;
using System.Web.Security;
using ZENDELIA.Web.Models;
using zendelia.Data;
using zendelia.Data.Entities;
using Telerik.Web.Mvc.UI;

namespace ZENDELIA.Web.Areas.Admin.Controllers
{
    public class DictController : Controller
    {
        /// <summary>
        /// One context per controller instance; every action queries and saves through it.
        /// </summary>
        private KXCXWDBContext db = new KXCXWDBContext();

        public ViewResult Index()
        {
            return View(db.SysItemInfoes.ToList());
        }

        //
        // GET: /Admin/Dict/Details/5

        public ViewResult Details(string id)
        {
            // Only top-level nodes of the chosen dictionary are passed to the view; deeper levels
            // arrive later through _AjaxLoading.
            return View(db.SysItemDetials.Where(e=>e.ItemDeitalPID == null && e.ItemID==id));
        }

        //
        // GET: /Admin/Dict/Create

        public ActionResult Create()
        {
            return View();
        } 

        //
        // POST: /Admin/Dict/Create

        [HttpPost]
        public ActionResult Create(zendelia.Data.Entities.SysItemInfo sysiteminfo)
        {
            if (ModelState.IsValid)
            {
                // The key is generated on the server, so any posted ItemID is overwritten.
                sysiteminfo.ItemID= Guid.NewGuid().ToString();
                db.SysItemInfoes.Add(sysiteminfo);
                // The header is saved first, and the default node below reuses its generated
                // ItemID.
                db.SaveChanges();

                //添加默认的数据字典目录
                zendelia.Data.Entities.SysItemDetial sysitemdetial = new zendelia.Data.Entities.SysItemDetial();
                sysitemdetial.CreateDate = DateTime.Now;
                sysitemdetial.ItemDeitalID = Guid.NewGuid().ToString();
                // A null parent makes this a top-level node, so both Details and the tree's first
                // load show it.
                sysitemdetial.ItemDeitalPID = null;
                sysitemdetial.ItemID = sysiteminfo.ItemID;
                sysitemdetial.itemDetialName = "请添加类别，该类别为系统默认添加，请右键修改类别名称";
                db.SysItemDetials.Add(sysitemdetial);
                db.SaveChanges();

                return RedirectToAction("Index");
            }
            // Invalid input also redirects to Index instead of redisplaying the form.
            return RedirectToAction("Index");
        }
        
        //
        // GET: /Admin/Dict/Edit/5
 
        public ActionResult Edit(string id)
        {
            zendelia.Data.Entities.SysItemInfo sysiteminfo = db.SysItemInfoes.Find(id);
            return View(sysiteminfo);
        }

        //
        // POST: /Admin/Dict/Edit/5

        [HttpPost]
        public ActionResult Edit(zendelia.Data.Entities.SysItemInfo sysiteminfo)
        {
            if (ModelState.IsValid)
            {
                // Marking the posted object Modified attaches it and writes all of its columns.
                db.Entry(sysiteminfo).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            return View(sysiteminfo);
        }

        //
        // GET: /Admin/Dict/Delete/5
 
        public ActionResult Delete(string id)
        {
            zendelia.Data.Entities.SysItemInfo sysiteminfo = db.SysItemInfoes.Find(id);
            // The GET action removes the header straight away by its key.
            db.SysItemInfoes.Remove(sysiteminfo);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        //
        // POST: /Admin/Dict/Delete/5

        [HttpPost, ActionName("Delete")]
        public ActionResult DeleteConfirmed(string id)
        {
            // The POST Delete looks up a detail node by id, not a header.
            zendelia.Data.Entities.SysItemDetial sysitemdetial = db.SysItemDetials.Find(id);
            db.SysItemDetials.Remove(sysitemdetial);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        #region 树形隐射

        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult _AjaxLoading(TreeViewItem node)
        {
            // An empty node value means the tree is asking for its top level; turning it into null
            // makes the query match root nodes. For example, Value "" returns the roots, and Value
            // "abc" returns the children of node abc.
            var searchString = !string.IsNullOrEmpty(node.Value) ? node.Value : null;
            var dictlist = from item in db.SysItemDetials
                           where item.ItemDeitalPID == searchString
                           select new TreeViewItem
                            {
                                Text = item.itemDetialName,
                                Value = item.ItemDeitalID,
                                LoadOnDemand = item.SysItemDetial1.Count > 0,
                                Enabled = true
                            };

            // No AllowGet is set, which matches the POST-only attribute above.
            return new JsonResult { Data = dictlist };
        }
        #endregion
        #region 操作编辑
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult EditNode(int level, string id, string text)
        {
            zendelia.Data.Entities.SysItemDetial sysitemdetial = db.SysItemDetials.FirstOrDefault(c => c.ItemDeitalID == id);
            // An unknown id changes nothing and still returns an empty response.
            if (sysitemdetial != null)
            {
                sysitemdetial.itemDetialName = text;
                db.Entry(sysitemdetial).State = System.Data.Entity.EntityState.Modified;
                db.SaveChanges();
            }
            return new EmptyResult();
        }
        #endregion
        #region 删除节点
        [AcceptVerbs(HttpVerbs.Post)]
        public ActionResult DeleteNode(int level, string id)
        {
            zendelia.Data.Entities.SysItemDetial sysitemdetial = db.SysItemDetials.FirstOrDefault(c => c.ItemDeitalID == id);
            if (sysitemdetial != null)
            {
                //递归删除他的子目录
                List<string> childDictIdList = new List<string>();
                // Child ids are copied first because removing entities can change the navigation
                // collection while it is being enumerated.
                foreach (zendelia.Data.Entities.SysItemDetial childDict in sysitemdetial.SysItemDetial1)
                {
                    childDictIdList.Add(childDict.ItemDeitalID);
                }
                foreach (string childDictId in childDictIdList)
                {
                    DeleteDictItem(childDictId);
                }

                // A single SaveChanges commits the whole subtree, because DeleteDictItem only
                // marks removals.
                db.SysItemDetials.Remove(sysitemdetial);
                db.SaveChanges();
            }
            return new EmptyResult();
        }
        #endregion
        #region 递归删除他的下级节点
        public void DeleteDictItem(string dictId)
        {
            zendelia.Data.Entities.SysItemDetial dictItem = db.SysItemDetials.Find(dictId);
            // ToList snapshots the children before recursing. Removal is depth first, so for A→B→C
            // the order is C, then B, then A.
            foreach (zendelia.Data.Entities.SysItemDetial childDict in dictItem.SysItemDetial1.ToList())
            {
                DeleteDictItem(childDict.ItemDeitalID);
            }
            db.SysItemDetials.Remove(dictItem);
        }
        #endregion

        #region 增加子项目
        public ActionResult CreateDictDetial(string id)
        {
            // The selected node's name and id go to the form, which posts the id back as
            // hidDictId.
            ViewData["dictName"] = (db.SysItemDetials.Where(q => q.ItemDeitalID == id).FirstOrDefault()).itemDetialName;
            ViewData["dictId"] = (db.SysItemDetials.Where(q => q.ItemDeitalID == id).FirstOrDefault()).ItemDeitalID;

            return View();
        } 

        [HttpPost]
        public ActionResult CreateDictDetial(zendelia.Data.Entities.SysItemDetial sysitemdetial)
        {
            if (ModelState.IsValid)
            {
                string id = Request.Form["hidDictId"];
                zendelia.Data.Entities.SysItemDetial sysdicttemp = db.SysItemDetials.Find(id);
                // The new node always joins the same dictionary as the selected node.
                sysitemdetial.ItemID =  sysdicttemp.ItemID;
                sysitemdetial.ItemDeitalID =Guid.NewGuid().ToString();
                sysitemdetial.CreateDate = DateTime.Now;
                string rootorsub = Request.Form["rbtnDictId"];
                // "0" places the node beside the selected one under the same parent; any other
                // value makes it a child.
                if (rootorsub == "0")//表示和指定类别同级
                {
                    sysitemdetial.ItemDeitalPID = sysdicttemp.ItemDeitalPID;
                }
                else//表示指定类别的子类别
                {
                    sysitemdetial.ItemDeitalPID = sysdicttemp.ItemDeitalID;
                }
               
                db.SysItemDetials.Add(sysitemdetial);
                db.SaveChanges();
                // Returns to Details for the dictionary that owns the new node.
                return RedirectToAction("Details/"+sysdicttemp.ItemID);
            }

            return RedirectToAction("Index");
        }
        #endregion

        /// <summary>
        /// Releases the shared context along with the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            db.Dispose();
            base.Dispose(disposing);
        }
    }
}
