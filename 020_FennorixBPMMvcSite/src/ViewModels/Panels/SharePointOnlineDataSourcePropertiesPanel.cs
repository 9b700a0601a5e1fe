/*
 * Defines the property panel for a SharePoint Online list data source. All of the layout comes
 * from DataSourceWithQueryParametersPanel. This class only supplies the module name, a Microsoft
 * header icon, the SharePointOnlineListDataSource type and the SharePoint Online connection group
 * caption.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.DataSource.Design;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class SharePointOnlineDataSourcePropertiesPanel : DataSourceWithQueryParametersPanel
    {
        /// <summary>
        /// Passes every argument unchanged to the base. Callers that omit panelType get an
        /// accordion panel.
        /// </summary>
        public SharePointOnlineDataSourcePropertiesPanel(SharePointOnlineListDataSourceConfigModel model, ConnectionPropertiesBaseModel connectionProperties, Fennorix.DataSource.Design.DataSourceValidations dataSourceValidations, PanelType panelType = PanelType.Accordion)
            : base(model, connectionProperties, dataSourceValidations, panelType)
        {
        }

        public override string ModuleName
        {
            get
            {
                return "SharePointOnlineListDataSourceProperties";
            }
        }

        public override string HeaderIconClass
        {
            get { return "fab fa-microsoft"; }
        }

        protected override DataSourceType DataSourceType
        {
            get { return DataSourceType.SharePointOnlineListDataSource; }
        }

        protected override string ConnectionPropertiesGroupDescription
        {
            get
            {
                return Resources.SharePointOnlineConnection;
            }
        }
    }
}
