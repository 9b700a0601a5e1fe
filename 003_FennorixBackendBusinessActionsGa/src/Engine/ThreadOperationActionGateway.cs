using System;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;

namespace Fennorix.Backend.BusinessActionsGateway.Engine
{
    /// <summary>
    /// The BPA's operations on the threads of flows: a held thread holds its flow (the engine
    /// runs no thread of a paused flow); a retry resumes a held flow, and runs a failed thread of
    /// a running flow again.
    /// </summary>
    public class ThreadOperationActionGateway : BaseGateway
    {
        public FlowStatus GetFlowStatus(FlowRequest req)
        {
            return new FlowAction(ActionId).GetFlowStatusById(req.FlowId);
        }

        public void PerformOperationOnThreads(ThreadOperationRequest req)
        {
            var operations = new OperationAction(ActionId);
            foreach (var flow in req.Threads.GroupBy(t => t.FlowId))
            {
                FlowStatus status = new FlowAction(ActionId).GetFlowStatusById(flow.Key);
                if (req.Operation == ThreadOperationType.Hold)
                {
                    if (status != FlowStatus.Paused)
                        operations.PauseFlowById(flow.Key);
                }
                else if (req.Operation == ThreadOperationType.StepBack)
                    foreach (FlowThreadRequest thread in flow)
                        operations.StepBackThreadAsync(thread).GetAwaiter().GetResult();
                else if (status == FlowStatus.Paused)
                    operations.ResumeFlowById(flow.Key);
                else
                    foreach (FlowThreadRequest thread in flow)
                        operations.RetryThreadExecutionById(flow.Key, thread.ThreadId);
            }
        }
    }
}
