using System;
using Fennorix.Bpmn.Configuration.Activities;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;

namespace Fennorix.Bpmn.RunTime.Activities
{
    /// <summary>
    /// Step Head to Group other steps in a common functional task
    /// </summary>
    public class SubProcess : StepBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public SubProcess() :base (new SubProcessConfiguration()) {}

        /// <summary>
        /// Launches the activity execution
        /// </summary>
        /// <param name="thread">Thread of execution</param>
        /// <param name="tenantId">Tenant Identifier</param>
        /// <returns>The step connection used to execute the right activity</returns>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            // This step never waits; it routes the thread at once in both branches.
            thread.ThreadStatus = ThreadStatus.Active;
            thread.Delay = TimeSpan.Zero;

            // The previous step is loaded so its template class can be read; it must exist, or the
            // check below dereferences null.
            DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId).Fill(thread.CurrentStep.PreviousStep, this.ReadContext);
            
            // Arriving from any step other than an end event means the flow is entering the group,
            // so it follows the internal "_EnterSubProcess" connector. Arriving from an end event
            // means the inner steps are done and the group exits through the standard connectors.
            if (thread.CurrentStep.PreviousStep.TemplateStep.TemplateStepClassId != TemplateStepClass.EndEventClassId)
            {
                BeginExecute(thread);
                return new FlowStepConnection("_EnterSubProcess");
            }
            else
            {
                EndExecute(thread);
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
        }

        /// <summary>
        /// Initializes the executionPoints variables
        /// </summary>
        /// <param name="configuration">Step configuration used to get the executionPoints</param>
        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // A fixed cost that does not depend on the configuration.
            this.CurrentExecutionPoints = 2.0M;
        }

    }
}
