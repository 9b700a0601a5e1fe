using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.DataSource.Design;
using Qframework.Common;
using Qframework.Web.Mvc;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// A SOAP web service data source: its method, with the base panel's parameters and column mapping.
    /// </summary>
    public class WebServiceDataSourcePropertiesPanel : WebServiceDataSourcePropertiesBasePanel
    {
        public WebServiceDataSourcePropertiesPanel(WSDataSourceConfigModel model, WebServiceConnectionPropertiesModel connectionProperties, DataSourceValidations dataSourceValidations)
            : base(model, connectionProperties, dataSourceValidations)
        {
            // Added in the constructor body, after the base panel has made its groups and both
            // tables.
            AddHeaderProperty(Resources.WebServiceDataSourceProperties, ItemScope.View);
            // Position 0 puts the method ahead of the parameters (10) and column mappings (11) in
            // the General group.
            AddProperty(PropertiesHelper.CreateProperty("Method", Resources.WebMethod + Constants.COLUMN_SEPARATOR, ResourceName.General, 0, ItemScope.TemplateShape, model.Method, string.Empty, string.Empty, string.Empty));
        }

        public override string ModuleName => "WebServiceDataSourceProperties";

        protected override DataSourceType DataSourceType => DataSourceType.WebService;

        protected override string ConnectionPropertiesGroupDescription => Resources.WebServiceConnection;
    }
}
