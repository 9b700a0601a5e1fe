/*
 * Builds the panel for editing connection parameters: the constructor registers one form group,
 * then adds a stepper from the supplied model and a private "sourceName" property of the input
 * connection parameter type to that group. Read-only mode relabels the stepper's third step.
 */
using System;
using System.Linq;
using Fennorix.BPM.Mvc.Models.BuiltInContent;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Properties;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels.Template.ConnectionProperties
{
    public class ConnectionParameterPropertiesPanel : DataSourceConnectionPropertiesPanel
    {
        private readonly FormGroupModel staticGroup;
        private readonly StepperPropertyModel stepper;

        public ConnectionParameterPropertiesPanel(bool isReadOnly, PanelType panelType, ConnectionParameterStepperModel stepperModel)
            : base(Resources.IntegrationConnectionConfiguration, isReadOnly, panelType)
        {
            ModuleName = "ConnectionParameterEditor";
            HeaderIconClass = "stepper";

            staticGroup = new FormGroupModel(0, "ConnectionParameters", string.Empty, true, false, true, false);
            Groups.Add("ConnectionParameters", staticGroup);

            stepper = stepperModel.GetStepper();
            // Matches the key under which staticGroup was added, placing the stepper in that
            // group.
            stepper.GroupName = "ConnectionParameters";
            AddProperty(stepper);

            Properties.Add(PropertiesHelper.CreateProperty("sourceName", string.Empty, "ConnectionParameters", 1, ItemScope.Private, TemplateParameterType.bpmInputConnectionParameter.ToString(), string.Empty, string.Empty, string.Empty));
        }

        public override void SetReadOnlyMode()
        {
            // The base switch runs first. Step index 2 must then hold exactly one property, and it
            // must be a SimpleInteractionItemModel, or Single or the cast throws.
            base.SetReadOnlyMode();

            ((SimpleInteractionItemModel)stepper.Steps[2].Properties.Single()).Label = Resources.ConnectionInformation;
        }
    }
}
