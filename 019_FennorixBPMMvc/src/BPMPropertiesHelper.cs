using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// Builds the properties of the designer's panels.
    /// </summary>
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// This is the base text box property. The description becomes the tooltip, and the label
        /// renders only when propertyName is non-empty.
        /// </summary>
        public static BPMPropertyModel CreateProperty(string name, string propertyName, string groupName, int position, ItemScope scope, string value, string description = null)
        {
            return new BPMPropertyModel
            {
                Name = name,
                Label = propertyName,
                GroupName = groupName,
                TabOrder = position,
                Scope = scope,
                Value = value,
                ToolTip = description,
                ControlType = ControlType.TextBox,
                RenderLabel = !string.IsNullOrEmpty(propertyName)
            };
        }

        /// <summary>
        /// This delegates unchanged to PropertiesHelper, so table properties are built the same way
        /// in both helpers.
        /// </summary>
        public static TablePropertyModel CreateTableProperty(string name, string label, string groupName, int tabOrder, ItemScope scope)
        {
            return PropertiesHelper.CreateTableProperty(name, label, groupName, tabOrder, scope);
        }
    
        /// <summary>
        /// RenderLabel is not set here, unlike the other builders, and the owner row is hidden
        /// unless showOwner is passed.
        /// </summary>
        public static SecuritySettingsPropertyModel CreateSecuritySettingsProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
            List<SecurityRoleModel> securityRoles, List<PermissionItem> permissions, PermissionItem ownerPermission, string itemId, bool showOwner = false)
        {
            return new SecuritySettingsPropertyModel
            {
                Name = name,
                Label = label,
                GroupName = groupName,
                TabOrder = tabOrder,
                Scope = scope,
                ControlType = ControlType.MemberSelector,
                Roles = securityRoles,
                Permissions = permissions,
                OwnerPermission = ownerPermission,
                ItemId = itemId,
                ShowOwner = showOwner
            };
        }
    }
}
