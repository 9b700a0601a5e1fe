/*
 * Holds login form input: required user name and password, plus the security provider choices
 * offered and the one picked.
 */
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels
{
    public class UserLoginViewModel
    {
        [Required]
        public string UserName { get; set; }

        [Required]
        [DataType(DataType.Password)]
        public string Password { get; set; }
        public SelectList SecurityProviders { get; set; }
        public string SecurityProvider { get; set; }
    }
}
