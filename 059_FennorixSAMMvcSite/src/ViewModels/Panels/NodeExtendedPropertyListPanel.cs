/*
 * Adapts the extended property list panel to nodes: it passes the node title and the history-view
 * flag to the base, sets the module name "nodeExtendedProperties" and supplies the delete path.
 */
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models.Configuration;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Models.Security;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class NodeExtendedPropertyListPanel : ExtendedPropertyListPanel
    {
        public NodeExtendedPropertyListPanel(List<ExtendedPropertyModel> customProperties, bool userCanViewHistory)
            : base(customProperties, Fennorix.SAM.Mvc.Site.Properties.Resources.NodeExtendedProperties, userCanViewHistory)
        {
        }

        public override string ModuleName => "nodeExtendedProperties";

        protected override string GetDeleteUrl()
        {
            // The path targets server tenant extended properties and is fixed, not built from
            // ModuleName.
            return $"extendedProperties/deleteServerTenantExtendedProperty";
        }
    }
}
