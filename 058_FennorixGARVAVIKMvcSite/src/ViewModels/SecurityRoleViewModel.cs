using System.Collections.Generic;
using Fennorix.GARVAVIK.Mvc.Models.References;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A security role's properties panel: the role, what it holds and who its members are.
    /// </summary>
    public class SecurityRoleViewModel
    {
        public SecurityRoleViewModel(SecurityRoleModel role, List<PermissionReference> permissions, List<SimpleSecurityMemberModel> members)
        {
            Role = role;
            Permissions = permissions;
            Members = members;
        }

        public SecurityRoleModel Role { get; }
        public List<PermissionReference> Permissions { get; }
        public List<SimpleSecurityMemberModel> Members { get; }
    }
}
