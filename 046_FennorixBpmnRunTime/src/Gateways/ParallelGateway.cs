/*
 * Splits a thread onto all outgoing paths or joins the branches again. Diverging, it takes every
 * standard connector and leaves the thread Waiting, the parent status that converging children
 * require. Converging, it follows the same steps as the converging inclusive gateway and reuses
 * its FillParentThread, EvaluateConvergence and ExistsActiveChild helpers. As a result, the join
 * rule comes from the configured convergence type rather than always waiting for every branch.
 * Other behaviors pass through on all standard connectors.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Bpmn.RunTime.Properties;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using System;
using Fennorix.BusinessLayer.Messages.Engine;
using Qframework.BackEnd.Pipeline;

namespace Fennorix.Bpmn.RunTime.Gateways
{
    public class ParallelGateway : StepBase
    {
        public ParallelGateway()
            : base(new ParallelGatewayConfiguration())
        {
        }

        /// <summary>
        /// Routes to all the connections, or converges the parallel threads.
        /// </summary>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            var configuration = Configuration as ParallelGatewayConfiguration;
            if (configuration.Behavior == GatewayBehavior.Diverging)
            {
                thread.ThreadStatus = ThreadStatus.Waiting;
                thread.Delay = TimeSpan.Zero;
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            if (configuration.Behavior == GatewayBehavior.Converging)
            {
                // A thread without a parent has no split to join, so it aborts with a resource
                // message.
                if (thread.ParentThread == null)
                {
                    thread.ErrorMessage.AppendLine(Resources.CannotConvergeNoMatchingDivergingGateway);
                    thread.ThreadStatus = ThreadStatus.AbortedError;
                    return null;
                }
                InclusiveGateway.FillParentThread(thread, tenantId, ReadContext);
                // Set before the check so this thread counts among the arrived children.
                thread.ThreadStatus = ThreadStatus.Ended;
                //Must evaluate convergence
                if (thread.ParentThread.ThreadStatus == ThreadStatus.Waiting)
                {
                    if (InclusiveGateway.EvaluateConvergence(thread, configuration.ConvergenceConfiguration, tenantId))
                    {
                        if (configuration.ConvergenceConfiguration.InterruptSiblingThreads)
                        {
                            foreach (var thr in thread.ParentThread.ChildThreads)
                                if (thr.Id != thread.Id)
                                {
                                    // Each sibling other than this thread is sent a
                                    // FinalizeFlowThread request, dispatched internally under this
                                    // step's ActionId.
                                    PipelineDispatcher.Instance.DispatchInternal(new FlowThreadRequest(thr.FlowId, thr.Id, tenantId), ActionId, "FinalizeFlowThread");
                                }
                        }
                        // The thread that meets the join continues as Running.
                        thread.ThreadStatus = ThreadStatus.Running;
                        thread.Delay = TimeSpan.Zero;
                        return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
                    }
                    else if (!InclusiveGateway.ExistsActiveChild(thread.ParentThread, thread))
                    {
                        thread.ThreadStatus = ThreadStatus.Pending;
                        thread.Delay = TimeSpan.FromSeconds(5);
                        return null;
                    }
                }
                // Otherwise this thread ends here and another child carries on the join.
                thread.Delay = TimeSpan.Zero;
                thread.ThreadStatus = ThreadStatus.Ended;
                return null;
            }
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // Both split and join are charged 2 execution points.
            base.CurrentExecutionPoints = 2.0m;
        }
    }
}
