/*
 * Builds the connection panel for a web service. The credential-capable base receives the title,
 * the connection model, the Configuration group, the read-only flag and the panel type. This panel
 * adds one design-scope Url property at index 0, placed under the WEBSERVICEURL group key rather
 * than Configuration. It also reports the web service data source type and parameter type to the
 * base panel.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class WebServiceConnectionPropertiesPanel : ConnectionPropertiesWithCredentialsPanel
    {
        public WebServiceConnectionPropertiesPanel(bool isReadOnly, PanelType panelType, WebServiceConnectionPropertiesModel connectionProperties)
            : base(Resources.WebServiceConnectionConfiguration, connectionProperties, GlobalizationKeys.Configuration, isReadOnly, panelType)
        {
            ModuleName = "BPSiteWebServiceConnectionProperties";
            HeaderIconClass = "bpmnWebserviceParameter";
            int num = 0;

            Properties.Add(PropertiesHelper.CreateProperty("Url", Qframework.Web.Mvc.Properties.Resources.Url + ":", GlobalizationKeys.WEBSERVICEURL, num++, ItemScope.Design, connectionProperties.Url));
        }

        public override DataSourceType DataSourceType => DataSourceType.WebService;

        protected override TemplateParameterType ParameterType => TemplateParameterType.WebServiceConnectionParameter;
    }
}
