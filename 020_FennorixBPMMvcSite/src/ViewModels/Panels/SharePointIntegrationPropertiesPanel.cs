/*
 * Defines the integration panel for a SharePoint list. It hands IntegrationPropertiesPanel the
 * connection properties, the model's ParameterId and the component id, and no other part of the
 * model. The overrides set the module name, a Microsoft icon, the SharePointListDataSource type,
 * the connection group caption and the panel title.
 */
using System;
using Fennorix.DataSource.Design;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SharePointIntegrationPropertiesPanel : IntegrationPropertiesPanel
    {
        /// <summary>
        /// Only ParameterId is read from the model, so a null model throws here before the base
        /// runs.
        /// </summary>
        public SharePointIntegrationPropertiesPanel(SharePointListDataSourceConfigModel model, SharePointListConnectionPropertiesModel connectionProperties, Guid componentId)
            : base(connectionProperties, model.ParameterId, componentId)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "SharePointIntegrationProperties";
            }
        }

        public override string HeaderIconClass
        {
            get { return "fab fa-microsoft"; }
        }

        protected override DataSourceType DataSourceType
        {
            get { return DataSourceType.SharePointListDataSource; }
        }

        protected override string ConnectionPropertiesGroupDescription
        {
            get
            {
                return Resources.SharePointConnection;
            }
        }

        public override string PanelTitle
        {
            get
            {
                return Resources.SharePointListDataSourceProperties;
            }
        }
    }
}
