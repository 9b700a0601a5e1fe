using System.Collections.Generic;

namespace Qframework.Web.Mvc.Models.CustomProperties
{
    /// <summary>
    /// A permissions editor: the roles with their operations on one item, the operations it offers
    /// and the one a newly added role gets; the designer's package editor shows the owner's too.
    /// </summary>
    public class SecuritySettingsPropertyModel : PropertyModel
    {
        public List<SecurityRoleModel> Roles { get; set; }
        public List<PermissionItem> Permissions { get; set; }
        public PermissionItem DefaultPermission { get; set; }
        public string ItemId { get; set; }
        public bool ShowInheritance { get; set; }
        public bool AllowMembers { get; set; }
        public PermissionItem OwnerPermission { get; set; }
        public bool ShowOwner { get; set; }
    }
}
