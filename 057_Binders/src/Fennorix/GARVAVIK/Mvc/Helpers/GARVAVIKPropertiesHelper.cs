using System.Collections.Generic;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.GARVAVIK.Mvc.Helpers
{
    /// <summary>
    /// The organization site's form properties beyond the shared PropertiesHelper's.
    /// </summary>
    public static class GARVAVIKPropertiesHelper
    {
        public const string WorkQueueGroupName = "WorkQueue";

        public static TablePropertyModel CreateTableProperty(string name, string label, string groupName, int tabOrder, ItemScope scope)
        {
            return PropertiesHelper.CreateTableProperty(name, label, groupName, tabOrder, scope);
        }

        /// <summary>
        /// A permissions editor: the roles with their operations on the item, the operations it offers
        /// and the one a new role gets.
        /// </summary>
        public static SecuritySettingsPropertyModel CreateSecuritySettingsProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, List<SecurityRoleModel> roles,
            List<PermissionItem> permissions, PermissionItem defaultPermission, string itemId, bool showInheritance, bool allowMembers)
        {
            return new SecuritySettingsPropertyModel
            {
                Name = name, Label = label, RenderLabel = !string.IsNullOrEmpty(label), GroupName = groupName, TabOrder = tabOrder, Scope = scope,
                Roles = roles, Permissions = permissions, DefaultPermission = defaultPermission, ItemId = itemId, ShowInheritance = showInheritance, AllowMembers = allowMembers
            };
        }
    }
}
