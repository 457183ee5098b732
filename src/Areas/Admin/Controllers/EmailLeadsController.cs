/*
 * Gives admins list, detail, create, edit and delete pages for email leads, all through one
 * context that the controller owns and disposes. The list shows only rows whose IsActive is 1. The
 * GET Delete soft-deletes by setting IsActive to 0, while the POST DeleteConfirmed removes the
 * row. Create and Edit bind only the listed fields. They redirect to the list on success and show
 * the form again when validation fails.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Linq;
using System.Net;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Areas.Admin.Controllers
{
    [Models.AuthChk]
    public class EmailLeadsController : Controller
    {
        /// <summary>
        /// One context per controller instance, released in Dispose below.
        /// </summary>
        private CalroVio_DBEntities db = new CalroVio_DBEntities();

        // GET: EmailLeads
        public ActionResult Index()
        {
            // ToList runs the filtered query first, so the newest-first sort by Id happens in
            // memory.
            return View(db.Tbl_EmailLeads.Where(x => x.IsActive == 1).ToList().OrderByDescending(x => x.Id));
        }

        // GET: EmailLeads/Details/5
        public ActionResult Details(long? id)
        {
            // A missing id returns 400, and an id with no matching row returns 404.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Tbl_EmailLeads tbl_EmailLeads = db.Tbl_EmailLeads.Find(id);
            if (tbl_EmailLeads == null)
            {
                return HttpNotFound();
            }
            return View(tbl_EmailLeads);
        }

        // GET: EmailLeads/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: EmailLeads/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to, for 
        // more details see https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "Id,Email,IsActive,Get_Date")] Tbl_EmailLeads tbl_EmailLeads)
        {
            // The posted Id is stored as given, since this action assigns no id itself.
            if (ModelState.IsValid)
            {
                db.Tbl_EmailLeads.Add(tbl_EmailLeads);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            return View(tbl_EmailLeads);
        }

        // GET: EmailLeads/Edit/5
        public ActionResult Edit(long? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Tbl_EmailLeads tbl_EmailLeads = db.Tbl_EmailLeads.Find(id);
            if (tbl_EmailLeads == null)
            {
                return HttpNotFound();
            }
            return View(tbl_EmailLeads);
        }

        // POST: EmailLeads/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for 
        // more details see https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "Id,Email,IsActive,Get_Date")] Tbl_EmailLeads tbl_EmailLeads)
        {
            if (ModelState.IsValid)
            {
                // Marking the entity Modified makes SaveChanges write every mapped column from the
                // posted values, not only the ones that changed.
                db.Entry(tbl_EmailLeads).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            return View(tbl_EmailLeads);
        }

        // GET: EmailLeads/Delete/5
        public ActionResult Delete(long? id)
        {

            // Sets IsActive to 0 instead of deleting, which hides the row from Index and the
            // dashboard count. The GET request does this directly, with no confirmation page.
            Tbl_EmailLeads tbl_EmailLeads = db.Tbl_EmailLeads.Find(id);
            tbl_EmailLeads.IsActive = 0;
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        // POST: EmailLeads/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(long id)
        {
            // Removes the row from the table, unlike the soft delete in the GET action.
            Tbl_EmailLeads tbl_EmailLeads = db.Tbl_EmailLeads.Find(id);
            db.Tbl_EmailLeads.Remove(tbl_EmailLeads);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        /// <summary>
        /// The context is disposed together with the controller.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                db.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
