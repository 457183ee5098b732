/*
 * Serves the home page and accepts the same enquiry and email-signup posts as the contact page.
 * Each is saved as an active row with the current time and an id equal to the table maximum plus
 * one. Every post redirects, valid or not, and sets no message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Controllers
{
    public class HomeController : Controller
    {
        CalroVio_DBEntities db = new CalroVio_DBEntities();
        public ActionResult Index()
        {
            return View();
        }
        [HttpPost]
        public ActionResult Contact(Tbl_Enquiry enq)
        {

            if (ModelState.IsValid)
            {
                // Max over long? is null on an empty table, which gives 0 and so a first Id of 1.
                long id = (from tab1 in db.Tbl_Enquiry select (long?)tab1.Id).Max().GetValueOrDefault();
                enq.Id = id + 1;
                enq.Get_Date = DateTime.Now;
                // Marks the enquiry active so the admin list and count include it.
                enq.IsActive = 1;
                db.Tbl_Enquiry.Add(enq);
                db.SaveChanges();
                // Success and failure both land on Index, so the user sees no difference between
                // them.
                return RedirectToAction("Index");
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }

        }
        [HttpPost]
        public ActionResult Email(Tbl_EmailLeads elids)
        {
            if (ModelState.IsValid)
            {
                // The next email-lead id is one above the current maximum, or 1 when the table is
                // empty.
                long id = (from tab1 in db.Tbl_EmailLeads select (long?)tab1.Id).Max().GetValueOrDefault();
                elids.Id = id + 1;
                elids.Get_Date = DateTime.Now;
                elids.IsActive = 1;
                db.Tbl_EmailLeads.Add(elids);
                db.SaveChanges();
                return RedirectToAction("Index", "Home");
            }
            else
            {
                return RedirectToAction("Index", "Home");
            }

        }
    }
}
