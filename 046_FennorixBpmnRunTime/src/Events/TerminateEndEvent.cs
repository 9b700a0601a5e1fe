/*
 * Ends the whole flow from one thread. Every other active thread of the same flow is sent a
 * FinalizeFlowThread request, the current stage is closed, and the calling thread is marked
 * Finished. Returning null means no outgoing connection is followed.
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
    public class TerminateEndEvent : StepBase
    {
        public TerminateEndEvent()
            : base(new TerminateEndEventConfiguration())
        {
        }
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);

            foreach (FlowThread innerThread in DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId).GetActiveThreads(thread.Flow, WriteContext))
            {
                // The calling thread is skipped because it is finished directly below, not through
                // a dispatched request.
                if (innerThread.Id != thread.Id)
                {

                    Qframework.BackEnd.Pipeline.PipelineDispatcher.Instance.DispatchInternal(new Fennorix.BusinessLayer.Messages.Engine.FlowThreadRequest(innerThread.FlowId, innerThread.Id, tenantId), this.ActionId, "FinalizeFlowThread");
                }                
            }

            EndExecute(thread);

            // The stage is closed after EndExecute, once all other threads have been dispatched
            // for finalization.
            StageHelper.EndCurrentStage(thread.Flow, tenantId, WriteContext);
            
            thread.ThreadStatus = ThreadStatus.Finished;
            thread.Delay = TimeSpan.Zero;

            return null;            
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            CurrentExecutionPoints = 0.0m;
        }
    }
}
