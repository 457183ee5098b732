/*
 * An action filter that sends any request with no AdminID in the session to /Admin before the
 * action runs.
 */
using System.Web;
using System.Web.Mvc;

namespace CalroVio.Areas.Admin.Models
{
    public class AuthChk:ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (HttpContext.Current.Session["AdminID"] == null)
            {
                // Setting Result stops the action from running.
                filterContext.Result = new RedirectResult("/Admin");
                return;
            }
            base.OnActionExecuting(filterContext);
        }
    }
}
