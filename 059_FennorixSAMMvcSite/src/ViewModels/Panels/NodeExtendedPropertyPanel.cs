/*
 * Adapts the single extended property panel to nodes by passing the node title to the base.
 */
using Fennorix.BusinessLayer.Models.Configuration;
using Newtonsoft.Json;
using Fennorix.BusinessLayer.Models.Security;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class NodeExtendedPropertyPanel : ExtendedPropertyPanel
    {
        public NodeExtendedPropertyPanel(ExtendedPropertyModel extendedProperty)
            : base(extendedProperty, Fennorix.SAM.Mvc.Site.Properties.Resources.NodeExtendedProperty)
        {
        }

        /// <summary>
        /// The list panel for nodes uses the same module name, and this panel also sets a save icon
        /// for its header.
        /// </summary>
        public override string ModuleName => "nodeExtendedProperties";

        public override string HeaderIconClass => "fa fa-save";
    }
}
