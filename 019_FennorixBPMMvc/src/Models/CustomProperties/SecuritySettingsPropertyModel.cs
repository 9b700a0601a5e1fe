using System.Collections.Generic;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A security editor: the roles and members of an item and the operations each is granted.
    /// </summary>
    public class SecuritySettingsPropertyModel : BPMPropertyModel
    {
        public List<SecurityRoleModel> SecurityRoles { get; set; }

        public List<PermissionItem> Permissions { get; set; }

        public PermissionItem OwnerPermission { get; set; }

        public string ItemId { get; set; }

        public bool ShowOwner { get; set; }
    }
}
