/*
 * Serves the static About Us page, with no model or data.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Controllers
{
    public class AboutusController : Controller
    {
        // GET: Aboutus
        public ActionResult Index()
        {
            return View();
        }
    }
}
