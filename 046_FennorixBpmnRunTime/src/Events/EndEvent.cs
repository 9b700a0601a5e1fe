/*
 * Closes a path: the step begins and ends at once, then either hands control back to the enclosing
 * sub-process step or ends the thread and the flow's current stage.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;

namespace Fennorix.Bpmn.RunTime.Events
{
    public class EndEvent : StepBase
    {
        public EndEvent()
            : base(new EndEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            EndExecute(thread);
            // A template step with a parent lies inside a sub-process. Control leaves through the
            // "_ExitSubProcess" connector and the thread stays Ready.
            if (thread.CurrentStep.TemplateStep.ParentStep != null)
            {
                thread.ThreadStatus = ThreadStatus.Ready;
                thread.Delay = TimeSpan.Zero;
                return new FlowStepConnection("_ExitSubProcess");
            }
            //if there is no parent step the flow has ended
            thread.ThreadStatus = ThreadStatus.Ended;
            thread.Delay = TimeSpan.Zero;
            // The stage is closed only when the whole flow ends, not on a sub-process exit.
            StageHelper.EndCurrentStage(thread.Flow, tenantId, WriteContext);
            return null;
        }


        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 0.0m;
        }
    }
}
