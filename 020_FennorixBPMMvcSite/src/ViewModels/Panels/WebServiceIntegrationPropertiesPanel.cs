using System;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Integration panel for a SOAP web service: its connection and the web method it calls.
    /// </summary>
    public class WebServiceIntegrationPropertiesPanel : IntegrationPropertiesPanel
    {
        public WebServiceIntegrationPropertiesPanel(WSDataSourceConfigModel model, WebServiceConnectionPropertiesModel connectionProperties, Guid componentId)
            : base(connectionProperties, model.ParameterId, componentId)
        {
            // Runs after the base constructor, so this value replaces whatever panel type the base
            // set.
            PanelType = PanelType.PropertiesWithSave;
            // Here the method is required, unlike the data source panel's. It takes position 1 in
            // the general group.
            AddProperty(PropertiesHelper.CreateProperty("Method", Resources.WebMethod + Constants.COLUMN_SEPARATOR, Constants.GENERAL_GROUP_NAMES, 1, ItemScope.Required, model.Method, string.Empty, string.Empty, string.Empty));
        }

        public override string ModuleName => "WebServiceIntegrationPropertiesPanel";

        public override string HeaderIconClass => "fa-cog";

        protected override DataSourceType DataSourceType => DataSourceType.WebService;

        protected override string ConnectionPropertiesGroupDescription => Resources.WebServiceConnection;

        public override string PanelTitle => Resources.WebServiceOperation;
    }
}
