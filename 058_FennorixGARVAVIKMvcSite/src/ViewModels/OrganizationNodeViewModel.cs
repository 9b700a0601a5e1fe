using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.GARVAVIK.Mvc.Models;
using Qframework.Web.Mvc.Models;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// A node's properties panel: the node, the tenant's custom properties, its permissions and what
    /// the user may change.
    /// </summary>
    public class OrganizationNodeViewModel
    {
        public OrganizationNodeViewModel(OrganizationNodeModel node, ExtendedPropertiesModel customProperties, List<SecurityRoleModel> permissions, bool allowEdit, bool manageSecurity)
        {
            Node = node;
            CustomProperties = customProperties;
            Permissions = permissions;
            AllowEdit = allowEdit;
            ManageSecurity = manageSecurity;
        }

        public OrganizationNodeModel Node { get; }
        public ExtendedPropertiesModel CustomProperties { get; }
        public List<SecurityRoleModel> Permissions { get; }
        public bool AllowEdit { get; }
        public bool ManageSecurity { get; }
    }
}
