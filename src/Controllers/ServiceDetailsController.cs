/*
 * Serves the static service details page with no model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Controllers
{
    public class ServiceDetailsController : Controller
    {
        // GET: ServiceDetails
        public ActionResult Index()
        {
            return View();
        }
    }
}
