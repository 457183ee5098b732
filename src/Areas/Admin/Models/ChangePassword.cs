/*
 * Form fields posted to ChangePasswordController; NewPassword must equal ConfirmPassword before
 * anything is saved.
 */
using System.Web;

namespace CalroVio.Areas.Admin.Models
{
    public class ChangePassword
    {
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string ConfirmPassword { get; set; }
    }
}
