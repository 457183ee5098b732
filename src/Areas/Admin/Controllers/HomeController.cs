/*
 * Handles admin sign-in: the POST action hashes the submitted password with MD5 and looks up an
 * AdminLogins row matching both user name and hash. On a match it stores the admin's id and name
 * in session and redirects to the Dashboard; otherwise it redisplays the form.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Security.Cryptography;
using System.Text;

namespace CalroVio.Areas.Admin.Controllers
{
    public class HomeController : Controller
    {
        private CalroVio_DBEntities db = new CalroVio_DBEntities();

        // GET: Admin/Home
        public ActionResult Index()
        {
            return View();
        }
        [HttpPost]
        [ValidateAntiForgeryToken]
        public ActionResult Index(AdminLogin objAdmin)
        {
            if (ModelState.IsValid)
            {
                MD5CryptoServiceProvider md5Hash = new MD5CryptoServiceProvider(); byte[] data;
                UTF8Encoding utf8 = new UTF8Encoding(); data = md5Hash.ComputeHash(utf8.GetBytes(objAdmin.Password));

                // Stored passwords must be the Base64 of the MD5 of their UTF-8 bytes, or no row
                // matches.
                string Password = Convert.ToBase64String(data);
                AdminLogin objLogin = db.AdminLogins.Where(a => a.UserName.Equals(objAdmin.UserName) && a.Password.Equals(Password)).FirstOrDefault();
                if (objLogin != null)
                {
                    Session["AdminID"] = objLogin.Id.ToString();
                    Session["AdminName"] = objLogin.UserName;
                    return RedirectToAction("Index", "Dashboard");
                }
            }
            // Reached for both invalid model state and a failed lookup, so one message covers
            // both.
            ViewBag.Message = "Invalid User Name Password";
            return View(objAdmin);
        }
    }
}
