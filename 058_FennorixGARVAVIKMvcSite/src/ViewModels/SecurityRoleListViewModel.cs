using System.Collections.Generic;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// The tenant's security roles.
    /// </summary>
    public class SecurityRoleListViewModel
    {
        /// <summary>
        /// Keeps the given list itself, not a copy; later changes show here, and null stays null.
        /// </summary>
        public SecurityRoleListViewModel(List<SecurityRoleModel> roles)
        {
            Roles = roles;
        }

        public List<SecurityRoleModel> Roles { get; }
    }
}
