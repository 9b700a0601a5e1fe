/*
 * Builds an always-expanded, non-collapsible security panel for one package. It has a view-only
 * row holding the package id and an edit-only security-settings row that combines the given roles
 * with the list of BPM permissions. Each permission is built from one BPM security operation,
 * keyed by its enum name and labelled with a friendly name from the common resources.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Site.Helpers;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class PackageSecuritySettingsPanel : BPMPanel
    {
        public PackageSecuritySettingsPanel(System.Guid packageId, List<SecurityRoleModel> securityRoles)
        {
            AllowCollapse = false;
            AllowSave = true;
            ShowExpanded = true;
            var index = 0;
            AddHeaderGroupName();
            AddGroup(Constants.GroupName.Security, 0, string.Empty, true, false);

            AddHeaderProperty(Resources.ManagePackageSettings, ItemScope.GeneralInfo);

            // Unlabelled row at index 0 that carries the package id as a string.
            Properties.Add(BPMPropertiesHelper.CreateProperty(Constants.PropertyName.PackageId,
                                                              string.Empty,
                                                              Constants.GroupName.Security, index++, ItemScope.ViewModeOnly, packageId.ToString(), string.Empty));

            var bpmOperations = ModelHelper.GetSecurityBPMOperations();

            var bpmPermissions = bpmOperations.Select(o => new PermissionItem(o.ToString(), GlobalizationHelper.GetFriendlyName(o, Fennorix.Common.Properties.Resources.ResourceManager))).ToList();

            // Find returns null if __Owner is not among the operations, and that null is passed on
            // as the owner permission.
            var packageOwner = bpmPermissions.Find(p => p.Key == PackageOperation.__Owner.ToString());

            Properties.Add(BPMPropertiesHelper.CreateSecuritySettingsProperty(Constants.PropertyName.Security,
                                                      Qframework.Web.Mvc.Properties.Resources.PermissionsForRolesOrOrganizationMembers,
                                                      Constants.GroupName.Security, index++, ItemScope.EditOnly,
                                                      securityRoles, bpmPermissions, packageOwner, packageId.ToString(), true));


        }


        public override string HeaderIconClass => "qfi_Security";
        public override string ModuleName => Constants.ModuleName.Security;
        public override string HeaderPropertyName => "Name";
    }
}
