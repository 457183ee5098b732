/*
 * Shows the admin dashboard with counts of active enquiries and email leads, and ends the admin
 * session on logout.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Areas.Admin.Controllers
{
    [Models.AuthChk]
    public class DashboardController : Controller
    {
        CalroVio_DBEntities db = new CalroVio_DBEntities();
        // GET: Admin/Dashboard
        public ActionResult Index()
        {

            // Only rows with IsActive equal to 1 are counted, so rows soft-deleted in the admin
            // lists drop out of these totals.
            ViewBag.Enquery = db.Tbl_Enquiry.Where(g => g.IsActive == 1).Select(g => g.Id).Count();
            ViewBag.Email = db.Tbl_EmailLeads.Where(i => i.IsActive == 1).Select(i => i.Id).Count();
            return View();
        }
        public ActionResult Logout()
        {
            // Abandoning the session removes AdminID, so AuthChk redirects any later admin
            // request.
            Session.Abandon();
            // The current Admin area route value carries over, so this targets the Admin area's
            // Home/Index.
            return RedirectToAction("Index", "Home");
        }
    }
}
