/*
 * Configures a tool's access control panel, which is fixed open, savable, and holds a header, a
 * name row and one role permissions property. The tool's security operations become permission
 * items, one is picked as the default, and they go with the given roles and tool name into that
 * property.
 */
namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    using Fennorix.BPM.Mvc.Site.Helpers;
    using Fennorix.Common;
    using Fennorix.SAM.Mvc.Helpers;
    using Qframework.Common;
    using Qframework.Web.Mvc.Models;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using Qframework.Web.Mvc.Properties;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Panel for manage tool settings task panel (Access Control).
    /// </summary>
    public class ToolSecurityConfigurationPanel : SAMPanel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ToolSecurityConfigurationPanel"/> class.
        /// </summary>
        /// <param name="securityRoles">Security roles.</param>
        /// <param name="toolName">Tool Name.</param>
        public ToolSecurityConfigurationPanel(List<SecurityRoleModel> securityRoles, string toolName)
        {
            this.AllowCollapse = false;
            this.AllowSave = true;
            this.ShowExpanded = true;

            this.HeaderIconClass = "user-shield";
            this.HeaderPropertyName = "HeaderAccessControl";
            this.ModuleName = "AccesControl";

            int propertyPos = 0;

            #region Header
            this.AddHeaderGroupName();
            #endregion

            #region Access Control Settings
            // The property added below refers to this group by its key, so the two key strings
            // must match.
            this.Groups.Add("SecurityRoleSettingsGroup", new FormGroupModel(0, "SecurityRoleSettingsGroup", string.Empty, true, false, true, true));
            this.AddNameProperty(Resources.ManageToolSettings, ItemScope.All, "_user_shield");

            List<ToolOperation> listOperations = ModelHelper.GetSecurityToolOperations();
            // Each item's key is the operation's enum name, and its label is the friendly name
            // read from the common resources.
            List<PermissionItem> accessItems = listOperations.Select(e => new PermissionItem(
                e.ToString(),
                e.GetFriendlyName(Common.Properties.Resources.ResourceManager))).ToList();

            // Picks the item for the enum's zero value; Find returns null when no operation has
            // that name.
            PermissionItem defaultPermission = accessItems.Find(e => e.Key == default(ToolOperation).ToString());

            // propertyPos++ passes 0 here and leaves the counter at 1.
            this.Properties.Add(SAMPropertiesHelper.CreateSecuritySettingsProperty("SecurityRoleSettings", Resources.PermissionsForRolesOrOrganizationMembers, "SecurityRoleSettingsGroup", propertyPos++, ItemScope.Groups, securityRoles, accessItems, defaultPermission, toolName));
            #endregion
        }
    }
}
