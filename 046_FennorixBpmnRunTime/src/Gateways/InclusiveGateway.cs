/*
 * Implements both halves of an inclusive split and join between a parent thread and its child
 * threads. Diverging, it evaluates every condition and passes the next steps of all true ones as a
 * template step filter, leaving the thread Waiting; with none true it falls back to "_Default" or
 * aborts. Converging, each arriving child reloads its parent and siblings, marks itself Ended and
 * checks the configured join rule. The child that satisfies the rule continues as Running. The
 * others end, or poll every five seconds when no sibling on another step is still active. The
 * static helpers are shared with ParallelGateway.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.Bpmn.Configuration.Gateways;
using Fennorix.Bpmn.RunTime.Properties;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Fennorix.Steps.RunTime.Evaluation;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Fennorix.BusinessLayer.Messages.Engine;
using Qframework.BackEnd.Pipeline;
using Qframework.Common.DataLayer;

namespace Fennorix.Bpmn.RunTime.Gateways
{
    [ManageData]
    public class InclusiveGateway : StepBase
    {
        public InclusiveGateway()
            : base(new InclusiveGatewayConfiguration())
        {
        }

        /// <summary>
        /// Routes to the connections according to the definition of the divergence conditions.
        /// </summary>
        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            var configuration = Configuration as InclusiveGatewayConfiguration;
            if (configuration.Behavior == GatewayBehavior.Diverging)
            {
                // Unlike ExclusiveGateway, every condition is evaluated. With A true, B false and
                // C true, the filter holds the next steps of A and C.
                List<Guid> toExecute = new List<Guid>();
                foreach (var cond in configuration.DivergenceConfiguration.EvaluationConditions)
                {
                    bool evalCondition = Evaluator.Evaluate(cond.Query, thread, tenantId, ReadContext);
                    if (evalCondition)
                        toExecute.Add(cond.NextStep);
                }
                // Waiting is the parent status that the converging branch requires before it
                // evaluates a join.
                thread.ThreadStatus = ThreadStatus.Waiting;
                thread.Delay = TimeSpan.Zero;
                if (toExecute.Count > 0)
                    return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames())
                    { TemplateStepFilter = toExecute.ToArray() };
                if (!string.IsNullOrEmpty(configuration.DivergenceConfiguration.DefaultConnector))
                    return new FlowStepConnection("_Default");
                thread.ErrorMessage.AppendLine(Resources.ResourceManager.GetString("GatewayUndefinedDefault", Thread.CurrentThread.CurrentCulture));
                thread.ThreadStatus = ThreadStatus.AbortedError;
                return null;
            }
            if (configuration.Behavior == GatewayBehavior.Converging)
            {
                // A thread without a parent has no split to join back to, so it aborts with a
                // resource message.
                if (thread.ParentThread == null)
                {
                    thread.ErrorMessage.AppendLine(Resources.CannotConvergeNoMatchingDivergingGateway);
                    thread.ThreadStatus = ThreadStatus.AbortedError;
                    return null;
                }
                // Parent and siblings are reloaded so the join sees their current statuses.
                FillParentThread(thread, tenantId, ReadContext);
                // Set before the check so this thread counts as an arrived child.
                thread.ThreadStatus = ThreadStatus.Ended;
                //Must evaluate convergence
                if (thread.ParentThread.ThreadStatus == ThreadStatus.Waiting)
                {
                    if (EvaluateConvergence(thread, configuration.ConvergenceConfiguration, tenantId))
                    {
                        // Every other child receives a FinalizeFlowThread request through the
                        // internal pipeline, whatever its current status.
                        if (configuration.ConvergenceConfiguration.InterruptSiblingThreads)
                        {
                            foreach (var thr in thread.ParentThread.ChildThreads)
                                if (thr.Id != thread.Id)
                                {
                                    PipelineDispatcher.Instance.DispatchInternal(new FlowThreadRequest(thr.FlowId, thr.Id, tenantId), ActionId, "FinalizeFlowThread");
                                }
                        }
                        // Only the child that meets the join continues past the gateway, as
                        // Running.
                        thread.ThreadStatus = ThreadStatus.Running;
                        thread.Delay = TimeSpan.Zero;
                        return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
                    }
                    else if (!ExistsActiveChild(thread.ParentThread, thread))
                    {
                        thread.ThreadStatus = ThreadStatus.Pending;
                        thread.Delay = TimeSpan.FromSeconds(5);
                        return null;
                    }
                }
                // In the remaining cases, this thread ends and leaves the join to another child.
                thread.Delay = TimeSpan.Zero;
                thread.ThreadStatus = ThreadStatus.Ended;
                return null;
            }
            // Behaviors other than Diverging and Converging pass through.
            thread.ThreadStatus = ThreadStatus.Ready;
            thread.Delay = TimeSpan.Zero;
            return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
        }

        /// <summary>
        /// True when any child that is not Ended sits on a different flow step from the current
        /// thread. Children on the same step, including the current thread itself, are ignored.
        /// </summary>
        internal static bool ExistsActiveChild(FlowThread parentThread, FlowThread currentThread)
        {
            foreach (var child in parentThread.ChildThreads)
                if (
                    (child.CurrentStep.FlowStepId != currentThread.CurrentStep.FlowStepId) &&
                    (child.ThreadStatus != ThreadStatus.Ended)
                    )
                    return true;
            return false;
        }

        internal static bool EvaluateConvergence(FlowThread thread, GatewayConvergenceConfiguration config, Guid tenantId)
        {
            // Starts true, so WaitAll over an empty child list counts as met.
            bool result = true;
            int countThreads = 0;
            switch (config.ConvergenceType)
            {
                // Particular counts ended children whose previous step's template id matches a
                // selected id. With two selections and ended children arriving from both, 2 >= 2
                // and the join is met.
                case JoinContinueBehaviour.Particular:
                    //Calculate the amount of connections already reached.
                    foreach (var selConn in config.SelectedConnections)
                        foreach (var th in thread.ParentThread.ChildThreads)
                            if (th.ThreadStatus == ThreadStatus.Ended)
                            {
                                //Find the thread current step template id:
                                var da = DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId);
                                // The child's current and previous steps are loaded from storage
                                // before the template id is read. This repeats for each selection
                                // and each ended child.
                                da.Fill(th.CurrentStep);
                                da.Fill(th.CurrentStep.PreviousStep);
                                if (th.CurrentStep.PreviousStep.TemplateStep.Id == selConn)
                                    countThreads++;
                            }
                    // With no selected connections, 0 >= 0, so the join is met at once.
                    result = countThreads >= config.SelectedConnections.Count;
                    break;
                case JoinContinueBehaviour.NumberOfThreads:
                    foreach (var th in thread.ParentThread.ChildThreads)
                        if (th.ThreadStatus == ThreadStatus.Ended)
                            countThreads++;
                    // For example, with ThreadCount 2 and children Ended, Ended and Running, 2 >=
                    // 2 and the join is met.
                    result = countThreads >= config.ThreadCount;
                    break;
                case JoinContinueBehaviour.WaitAll:
                default:
                    // This case also covers any unlisted type: a single child that is not Ended
                    // fails the join.
                    foreach (var th in thread.ParentThread.ChildThreads)
                        if (th.ThreadStatus != ThreadStatus.Ended)
                        {
                            result = false;
                            break;
                        }
                    break;
            }
            return result;
        }

        /// <summary>
        /// Loads the parent with all its children, then adjusts the child list before the join is
        /// evaluated.
        /// </summary>
        internal static void FillParentThread(FlowThread thread, Guid tenantId, DataAccessContext readContext)
        {
            var da = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId);
            da.FillAll(thread.ParentThread, readContext);

            //replace self with self from memory, because originally only converging threads are expanded
            for (int c = 0; c < thread.ParentThread.ChildThreads.Count; c++)
                if (thread.ParentThread.ChildThreads[c].Id == thread.Id)
                {
                    // The same object is put in the list, so the Ended status the caller sets
                    // after this call is what EvaluateConvergence sees for this child.
                    thread.ParentThread.ChildThreads[c] = thread;
                    break;
                }
            
            //remove from child threads those created by steps inside subflows, because they should pass through another converging gateway
            if (thread.ParentStep != null)
                thread.ParentThread.ChildThreads.RemoveAll(child =>
                    child.ParentStep != null && child.ParentStep.Id != thread.ParentStep.Id);
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            base.CurrentExecutionPoints = 2.0m;
        }
    }
}
