/*
 * Defines the property panel for a SharePoint list data source. All of the layout comes from
 * DataSourceWithQueryParametersPanel. This class only supplies the module name, a Microsoft header
 * icon, the SharePointListDataSource type and the SharePoint connection group caption.
 */
using Qframework.Web.Mvc.Models;
using Fennorix.DataSource.Design;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SharePointDataSourcePropertiesPanel : DataSourceWithQueryParametersPanel
    {
        /// <summary>
        /// Passes every argument unchanged to the base. Callers that omit panelType get an
        /// accordion panel.
        /// </summary>
        public SharePointDataSourcePropertiesPanel(SharePointListDataSourceConfigModel model, ConnectionPropertiesBaseModel connectionProperties, Fennorix.DataSource.Design.DataSourceValidations dataSourceValidations, PanelType panelType = PanelType.Accordion)
            : base(model, connectionProperties, dataSourceValidations, panelType)
        {
        }

        public override string ModuleName
        {
            get 
            {
                return "SharePointListDataSourceProperties";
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
    }
}
