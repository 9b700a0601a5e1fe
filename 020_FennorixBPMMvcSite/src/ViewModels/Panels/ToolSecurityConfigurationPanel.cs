/*
 * Builds a panel for setting which roles may perform which operations on a tool. The panel can
 * always be saved, starts expanded and cannot be collapsed, and it has a single Configuration
 * group at order 0. Its one security settings property gets the given roles and a permission list
 * built from the tool operations of ModelHelper. Each permission pairs the operation's name with a
 * friendly name from the resources, and the Read entry is passed as the preselected permission.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Helpers;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class ToolSecurityConfigurationPanel : BPMPanel
    {
        public ToolSecurityConfigurationPanel(List<SecurityRoleModel> securityRoles, string toolName)
        {
            AllowCollapse = false;
            AllowSave = true;
            ShowExpanded = true;

            HeaderIconClass = "iconSecuritytools";
            HeaderPropertyName = GlobalizationKeys.ToolConfigHeader;
            ModuleName = "BPSitePropertiesToolSecurity";

            var counter = 0;
            AddHeaderGroupName();
            Groups.Add(GlobalizationKeys.Configuration, new FormGroupModel(0, GlobalizationKeys.Configuration, string.Empty, true, false));

            AddHeaderProperty(Qframework.Web.Mvc.Properties.Resources.ManageToolSettings, ItemScope.Instantiation);
            var operations = ModelHelper.GetSecurityToolOperations();
            // The key is the operation's ToString, which lets the Read entry be found by comparing
            // keys below.
            var availablePermissions = operations.Select(x => new PermissionItem(x.ToString(), Qframework.Common.GlobalizationHelper.GetFriendlyName(x, Fennorix.Common.Properties.Resources.ResourceManager))).ToList();
            // If the operations contain no Read, Find yields null and null is passed as the
            // selection.
            var selectedPermissions = availablePermissions.Find(x => x.Key == ToolOperation.Read.ToString());

            Properties.Add(BPMPropertiesHelper.CreateSecuritySettingsProperty("PermissionsSettings",
                Qframework.Web.Mvc.Properties.Resources.PermissionsForRolesOrOrganizationMembers,
                GlobalizationKeys.Configuration,
                counter++,
                ItemScope.Execution,
                securityRoles,
                availablePermissions,
                selectedPermissions,
                toolName));
        }
    }
}
