/*
 * Lets a signed-in admin replace their password. The POST hashes the old password, finds the admin
 * row by session id and that hash, then writes the new hash with a raw SQL update. Every outcome
 * sets a TempData message and redirects back to the GET Index, which shows the message after the
 * redirect. AuthChk runs before both actions and turns away requests with no AdminID in the
 * session.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using System.Text;
using System.Security.Cryptography;
namespace CalroVio.Areas.Admin.Controllers
{
    [Models.AuthChk]
    public class ChangePasswordController : Controller

    {
        /// <summary>
        /// The controller owns this context for the whole request.
        /// </summary>
        CalroVio_DBEntities db = new CalroVio_DBEntities();
        // GET: Admin/ChangePassword
        public ActionResult Index()
        {

            return View();
        }
        [HttpPost]
        public ActionResult Index(Models.ChangePassword changePassword)
        {
            if (ModelState.IsValid)
            {
                // Passwords are kept as Base64 text of an MD5 digest, the same form written back
                // below, so the lookup and the update must use one encoding.
                MD5 md5Hash = MD5.Create();
                var bytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(changePassword.OldPassword));
                var Password = Convert.ToBase64String(bytes);
                // Convert.ToInt64 gives 0 for a null session value, but AuthChk has already
                // redirected that case.
                long adminId = Convert.ToInt64(Session["AdminID"]);
                // Matches only when both id and stored hash agree, so a wrong old password leaves
                // user null.
                var user = db.AdminLogins.Where(a => a.Id == adminId && a.Password.Equals(Password)).FirstOrDefault();

                if (user != null)
                {
                    if (changePassword.NewPassword == changePassword.ConfirmPassword)
                    {
                        bytes = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(changePassword.NewPassword));
                        var newpassword = Convert.ToBase64String(bytes);

                        // ExecuteSqlCommand sends {0} and {1} as SQL parameters and returns the
                        // number of rows affected.
                        var result = db.Database.ExecuteSqlCommand("update AdminLogin set Password={0} where Id={1}", newpassword, user.Id);

                        // Zero affected rows means nothing was written, so it is reported as a
                        // failure.
                        if (result == 0)
                        {
                            TempData["FailMessage"] = "Something goes wrong, Please try again";
                            return RedirectToAction("Index");
                        }
                        else
                        {
                            TempData["SuccessMessage"] = "Password Update Succesfullly";
                            return RedirectToAction("Index");
                        }
                    }
                    else
                    {
                        // A new/confirm mismatch gets the same generic message as a wrong old
                        // password.
                        TempData["FailMessage"] = "Invalid UserName Password";
                    }
                }
                else
                {
                    TempData["FailMessage"] = "Invalid UserName Password";
                }
            }
            else
            {
                TempData["FailMessage"] = "Invalid UserName Password";
            }
            // Every failure branch above ends here, and TempData carries its message across the
            // redirect.
            return RedirectToAction("Index");
        }
    }
}
