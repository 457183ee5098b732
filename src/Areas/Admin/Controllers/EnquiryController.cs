/*
 * Gives admins list, detail, create, edit and delete pages for contact enquiries, sharing one
 * controller-owned context that is disposed with the controller. Index lists only enquiries with
 * IsActive equal to 1, newest first. The GET Delete hides an enquiry by setting IsActive to 0,
 * while DeleteConfirmed removes the row. Create and Edit bind the listed fields, save on valid
 * input and otherwise show the form again.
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
    public class EnquiryController : Controller
    {
        /// <summary>
        /// Created per controller instance and released in Dispose.
        /// </summary>
        private CalroVio_DBEntities db = new CalroVio_DBEntities();

        // GET: Enquiry
        public ActionResult Index()
        {
            // The query runs at ToList, so the ordering by descending Id is done in memory on the
            // active rows.
            return View(db.Tbl_Enquiry.Where(x => x.IsActive == 1).ToList().OrderByDescending(x => x.Id));
        }

        // GET: Enquiry/Details/5
        public ActionResult Details(long? id)
        {
            // No id gives 400, and an unknown id gives 404.
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Tbl_Enquiry tbl_Enquiry = db.Tbl_Enquiry.Find(id);
            if (tbl_Enquiry == null)
            {
                return HttpNotFound();
            }
            return View(tbl_Enquiry);
        }

        // GET: Enquiry/Create
        public ActionResult Create()
        {
            return View();
        }

        // POST: Enquiry/Create
        // To protect from overposting attacks, enable the specific properties you want to bind to, for 
        // more details see https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Create([Bind(Include = "Id,FullName,Email,Phone,Message,IsActive,Get_Date")] Tbl_Enquiry tbl_Enquiry)
        {
            // The Id comes from the form, since nothing here generates one.
            if (ModelState.IsValid)
            {
                db.Tbl_Enquiry.Add(tbl_Enquiry);
                db.SaveChanges();
                return RedirectToAction("Index");
            }

            return View(tbl_Enquiry);
        }

        // GET: Enquiry/Edit/5
        public ActionResult Edit(long? id)
        {
            if (id == null)
            {
                return new HttpStatusCodeResult(HttpStatusCode.BadRequest);
            }
            Tbl_Enquiry tbl_Enquiry = db.Tbl_Enquiry.Find(id);
            if (tbl_Enquiry == null)
            {
                return HttpNotFound();
            }
            return View(tbl_Enquiry);
        }

        // POST: Enquiry/Edit/5
        // To protect from overposting attacks, enable the specific properties you want to bind to, for 
        // more details see https://go.microsoft.com/fwlink/?LinkId=317598.
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Edit([Bind(Include = "Id,FullName,Email,Phone,Message,IsActive,Get_Date")] Tbl_Enquiry tbl_Enquiry)
        {
            if (ModelState.IsValid)
            {
                // The Modified state makes SaveChanges update all mapped columns with the posted
                // values.
                db.Entry(tbl_Enquiry).State = EntityState.Modified;
                db.SaveChanges();
                return RedirectToAction("Index");
            }
            return View(tbl_Enquiry);
        }

        // GET: Enquiry/Delete/5
        public ActionResult Delete(long? id)
        {
            // A soft delete: the row stays but IsActive 0 removes it from the list and the
            // dashboard count, and it happens on a plain GET.
            Tbl_Enquiry tbl_Enquiry = db.Tbl_Enquiry.Find(id);
            tbl_Enquiry.IsActive = 0;
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        // POST: Enquiry/Delete/5
        [HttpPost, ActionName("Delete")]
        [ValidateAntiForgeryToken]
        public ActionResult DeleteConfirmed(long id)
        {
            // Deletes the row outright, unlike the GET action.
            Tbl_Enquiry tbl_Enquiry = db.Tbl_Enquiry.Find(id);
            db.Tbl_Enquiry.Remove(tbl_Enquiry);
            db.SaveChanges();
            return RedirectToAction("Index");
        }

        /// <summary>
        /// Disposes the context when MVC releases the controller.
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
