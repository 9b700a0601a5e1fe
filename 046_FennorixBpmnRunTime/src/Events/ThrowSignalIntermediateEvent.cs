/*
 * Throws a signal simply by completing: the step begins and ends at once and continues on all
 * standard connectors. Catch steps waiting on this template step id look for this step in the
 * Ended state themselves.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;

namespace Fennorix.Bpmn.RunTime.Events
{
    public class ThrowSignalIntermediateEvent : StepBase
    {
        public ThrowSignalIntermediateEvent()
            : base(new ThrowSignalIntermediateEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            //Signals thrown will be caught by whoever is waiting for the event with the specified template step id.
            EndExecute(thread);
            // Nothing is dispatched here; the thread moves on immediately.
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 0.0m;
        }
    }
}
