/*
 * Builds the configuration panel for a text template parameter. The base data source panel
 * receives the title, the read-only flag and the panel type. This panel then adds a Configuration
 * group without a box header and two properties in it: a ParamType marker fixed to TextParameter
 * at index 0, and a design-scope Text property at index 1 that holds the model's text.
 */
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class TextParameterPropertiesPanel : DataSourceConnectionPropertiesPanel
    {
        public TextParameterPropertiesPanel(bool isReadOnly, PanelType panelType, TextParameterPropertiesModel parameterProperties)
            : base(Resources.TextConfiguration, isReadOnly, panelType)
        {
            this.ModuleName = "BPSiteTextParameterProperties";
            this.HeaderIconClass = "bpmnTextParam";
            int num = 0;

            base.Groups.Add(GlobalizationKeys.Configuration, new FormGroupModel(1, GlobalizationKeys.Configuration, string.Empty) { ShowBoxHeader = false });
            // The ParamType property has Property scope and stores the parameter type name as its
            // value.
            this.Properties.Add(PropertiesHelper.CreateProperty("ParamType", string.Empty, GlobalizationKeys.Configuration, num++, ItemScope.Property, TemplateParameterType.TextParameter.ToString()));

            this.Properties.Add(PropertiesHelper.CreateProperty("Text", Qframework.Web.Mvc.Properties.Resources.Text + ":", GlobalizationKeys.Configuration, num++, ItemScope.Design, parameterProperties.Text));
        }
    }
}
