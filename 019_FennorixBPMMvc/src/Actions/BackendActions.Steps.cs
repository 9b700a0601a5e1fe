using System;
using System.Linq;
using Fennorix.BPM.Mvc.Models.StepsConfig;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BPM.Mvc.Actions
{
    /// <summary>
    /// The step classes of the catalog the steps' configuration panels are chosen by.
    /// </summary>
    public partial class BackendActions
    {
        public StepClassModel GetStepClass(Guid templateStepClassId)
        {
            var stepClass = SessionManager.Connector.Get<TemplateStepClassResponse>("GetStepClasses").StepClasses.FirstOrDefault(c => c.TemplateStepClassId == templateStepClassId);
            return stepClass == null ? null : new StepClassModel(stepClass);
        }

        /// <summary>
        /// The class named as the BPMN element (its type, and event definition where it has one); null when none is.
        /// </summary>
        public StepClassModel GetStepClass(string stepType, string eventDefinitionType)
        {
            var stepClass = SessionManager.Connector.Get<TemplateStepClassResponse>("GetStepClasses").StepClasses.FirstOrDefault(c => string.Equals(c.Name, stepType + eventDefinitionType, StringComparison.OrdinalIgnoreCase));
            return stepClass == null ? null : new StepClassModel(stepClass);
        }
    }
}
