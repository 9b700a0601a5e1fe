/*
 * Holds a flow thread at a step until a signal arrives, either from another step in the same flow,
 * identified by a template step id, or from outside. Execute only begins the step and leaves the
 * thread Pending with zero delay, so the waiting itself happens in EvaluateWait. EvaluateWait
 * either ends the step and continues on all standard connectors, or keeps the thread Pending with
 * the maximum delay. In the internal mode it also registers a signal notification once and removes
 * it when the wait ends.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;

namespace Fennorix.Bpmn.RunTime.Events
{
    public class CatchSignalIntermediateEvent : StepBase
    {
        public CatchSignalIntermediateEvent()
            : base(new CatchSignalIntermediateEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            thread.Delay = TimeSpan.Zero;
            thread.ThreadStatus = ThreadStatus.Pending;
            //This setting of time causes the method EvaluateWait to be called.
            return null;
        }

        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            var config = Configuration as CatchSignalIntermediateEventConfiguration;
            var flow = thread.Flow;
            var currentStep = thread.CurrentStep;
            FlowStep stepThrown;
            // Used only by the external-signal branch, where the thread waits with no finite delay
            // until something outside marks this step Ended.
            TimeSpan delay = TimeSpan.MaxValue;
            if (!config.WaitForExternalSignal)
            {
                // The notification is registered at most once, because an existing event handler
                // keyed by this step's id skips the call.
                if (flow.FindEventHandler(currentStep.Id) == null)
                    StepSynchronization.AddNotificationEvent(thread, config.WaitForTemplateStepId, EventType.Signal);
                var flowDataAdapter = DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId);
                // Steps of the awaited template are loaded into the flow before searching for the
                // latest one.
                flowDataAdapter.FillStepByTemplateStepId(flow, config.WaitForTemplateStepId, ReadContext);
                if (!config.ContinueIfThrown)
                {
                    stepThrown = flow.FindLastStepByTemplateStepId(config.WaitForTemplateStepId);
                    // Without ContinueIfThrown, a throw that started before this catch step is
                    // discarded. For example, a throw started at 10:00 and a catch at 10:05 means
                    // the thread keeps waiting for a later throw.
                    if (stepThrown != null && stepThrown.TimeStarted < currentStep.TimeStarted)
                        stepThrown = null;
                }
                else //signal can be thrown anytime
                    stepThrown = flow.FindLastStepByTemplateStepId(config.WaitForTemplateStepId);
                // Only a throw step that has Ended releases the wait; one still running leaves the
                // thread pending.
                if (stepThrown != null && stepThrown.StepStatus == StepStatus.Ended)
                {
                    // Drops the handler registered above, since this step no longer waits.
                    flow.RemoveEventHandler(currentStep.Id);
                    EndExecute(thread);
                    thread.Delay = TimeSpan.Zero;
                    thread.ThreadStatus = ThreadStatus.Ready;
                    return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
                }
                // With no qualifying throw, the thread stays Pending with the maximum delay
                // instead of a timed retry.
                thread.Delay = TimeSpan.MaxValue;
                thread.ThreadStatus = ThreadStatus.Pending;
                return null;
            }
            //else external signal must arrive to trigger currentStep to end
            if (currentStep.StepStatus == StepStatus.Ended)
            {
                EndExecute(thread);
                thread.Delay = TimeSpan.Zero;
                thread.ThreadStatus = ThreadStatus.Ready;
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            thread.Delay = delay;
            thread.ThreadStatus = ThreadStatus.Pending;
            return null;
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 0.0m;
        }
    }
}
