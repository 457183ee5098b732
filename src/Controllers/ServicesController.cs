/*
 * Serves the static services page with no model.
 */
using System;
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Controllers
{
    public class ServicesController : Controller
    {
        // GET: Services
        public ActionResult Index()
        {
            return View();
        }
    }
}
