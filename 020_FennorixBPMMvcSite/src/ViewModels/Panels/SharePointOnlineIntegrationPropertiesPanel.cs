using Qframework.Web.Mvc.Models;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using System;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Represents SharePoint Online properties panel for the component.
    /// </summary>
    public class SharePointOnlineIntegrationPropertiesPanel : IntegrationPropertiesPanel
    {
        public SharePointOnlineIntegrationPropertiesPanel(SharePointOnlineListDataSourceConfigModel model, SharePointOnlineListConnectionPropertiesModel connectionProperties, Guid componentId)
            : base(connectionProperties, model.ParameterId, componentId)
        {
        }

        /// <summary>
        ///     Gets the name of the module.
        /// </summary>
        /// <value>
        ///     The name of the module.
        /// </value>
        public override string ModuleName { get; set; } = "SharePointOnlineIntegrationPropertiesPanel";

        /// <summary>
        ///     Gets the CSS class of the header icon.
        /// </summary>
        /// <value>
        ///     The CSS class of the header icon.
        /// </value>
        public override string HeaderIconClass { get; set; } = "fa-cog";

        /// <summary>
        /// Gets the type of the data source.
        /// </summary>
        /// <value>
        /// The type of the data source.
        /// </value>
        protected override DataSourceType DataSourceType
        {
            // This type fixes the data source as SharePoint Online for the shared integration
            // panel logic in the base class.
            get
            {
                // Must agree with the data source type used by the SharePoint Online list
                // connection panel, or the integration and connection panels would describe
                // different sources.
                return DataSourceType.SharePointOnline;
            }
        }

        /// <summary>
        /// Gets the connection properties group description.
        /// </summary>
        /// <value>
        /// The connection properties group description.
        /// </value>
        protected override string ConnectionPropertiesGroupDescription { get { return Resources.SharePointOnlineConnection; } }

        /// <summary>
        /// Gets the panel title.
        /// </summary>
        /// <value>
        /// The panel title.
        /// </value>
        public override string PanelTitle { get { return Resources.SharePointOnlineListDataSourceProperties; } }
    }
}
