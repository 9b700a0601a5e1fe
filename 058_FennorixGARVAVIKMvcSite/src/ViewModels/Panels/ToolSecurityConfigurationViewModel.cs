/*
 * Builds a savable panel for assigning the Open, Execute and Delete tool operations to security
 * roles for one named tool. The constructor adds a header group (order -1) and a permissions group
 * (order 0). It then adds a title property and a security-settings property that combines the
 * supplied roles with the three permission items.
 */
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Helpers;
using System.Collections.Generic;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels
{
    public class ToolSecurityConfigurationViewModel : SimpleFormModel
    {
        public ToolSecurityConfigurationViewModel(List<SecurityRoleModel> securityRoles, string toolName)
        {
            AllowCollapse = false;
            AllowSave = true;
            ShowExpanded = true;
            HeaderIconClass = "fa-user-tag";
            int pid = 0;
            HeaderPropertyName = GARVAVIKPropertyName.MainForm.ToString();

            Groups.Add(WebCorePropertyName.Group.ToString(), new FormGroupModel(-1, WebCorePropertyName.Group.ToString()));
            Groups.Add(GARVAVIKPropertyName.PermissionsGroup.ToString(), new FormGroupModel(0, GARVAVIKPropertyName.PermissionsGroup.ToString(), "", true, false, true, true));

            Properties.Add(PropertiesHelper.CreateProperty(GARVAVIKPropertyName.MainForm.ToString(), "", WebCorePropertyName.Group.ToString(), pid++, ItemScope.Edit, Qframework.Web.Mvc.Properties.Resources.ManageToolSettings)
                .With(s => s.HtmlAttributes = new Dictionary<string, object>() { { "data-layout-options", LayoutMode.AsColumn.ToString() } }));

            // Each item pairs the enum member name, used as the value, with its friendly name from
            // the Fennorix resources. The list order Open, Execute, Delete is the order passed on.
            List<PermissionItem> permissions = new List<PermissionItem>()
            {
                new PermissionItem((ToolOperation.Open).ToString(), GlobalizationHelper.GetFriendlyName(ToolOperation.Open, Fennorix.Common.Properties.Resources.ResourceManager)),
                new PermissionItem((ToolOperation.Execute).ToString(), GlobalizationHelper.GetFriendlyName(ToolOperation.Execute, Fennorix.Common.Properties.Resources.ResourceManager)),
                new PermissionItem((ToolOperation.Delete).ToString(), GlobalizationHelper.GetFriendlyName(ToolOperation.Delete, Fennorix.Common.Properties.Resources.ResourceManager))
            };
            // permissions[0], the Open item, is passed separately alongside the full list, so
            // reordering the list changes which item is passed there.
            Properties.Add(GARVAVIKPropertiesHelper.CreateSecuritySettingsProperty(GARVAVIKPropertyName.PermissionItemsControl.ToString(), Qframework.Web.Mvc.Properties.Resources.PermissionsForRolesOrOrganizationMembers, GARVAVIKPropertyName.PermissionsGroup.ToString(), pid++, ItemScope.Custom, securityRoles, permissions, permissions[0], toolName, false, false));

            // ModuleName is set last. Nothing earlier in the constructor reads it.
            ModuleName = "AdminToolsModule";
        }
    }
}
