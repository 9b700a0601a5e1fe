using System;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Steps.Configuration;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Templates
{
    /// <summary>
    /// The custom form a flow's task is responded with.
    /// </summary>
    public partial class CustomFormAction
    {
        /// <summary>
        /// The id of the form-designer form the task's step is configured with; empty when it has
        /// none.
        /// </summary>
        public string GetTaskResponseCustomFormFromDesignerIdById(Guid flowId, Guid flowStepId)
        {
            using (var context = new DataAccessContext())
            {
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                FlowStep step = flow.Steps.Find(s => s.Id == flowStepId);
                if (step == null)
                    throw new Qframework.Common.Exceptions.ObjectNotFoundException(flowStepId.ToString());
                var configuration = EngineAction.CreateStep(step.TemplateStep).Configuration as UserStepConfigBase;
                return configuration == null || configuration.CustomFormId == Guid.Empty ? string.Empty : configuration.CustomFormId.ToString();
            }
        }
    }
}
