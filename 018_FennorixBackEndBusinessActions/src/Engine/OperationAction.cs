using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// The operations an administrator runs on a flow: pause, resume, finalize, delete, and its
    /// waiting steps.
    /// </summary>
    public class OperationAction : FlowActionBase
    {
        public OperationAction()
        {
        }

        public OperationAction(Guid actionId) : base(actionId)
        {
        }

        public void PauseFlowById(Guid flowId)
        {
            // Only an Active flow can be paused; any other status refuses.
            ChangeStatus(flowId, FlowStatus.Active, FlowStatus.Paused, Resources.FlowCannotBePaused);
        }

        /// <summary>
        /// Resumes a paused flow; its waiting threads are evaluated again, its failed ones run again
        /// as a retry runs them.
        /// </summary>
        public void ResumeFlowById(Guid flowId)
        {
            // The status change is written in its own context before the threads are touched.
            Flow flow = ChangeStatus(flowId, FlowStatus.Paused, FlowStatus.Active, Resources.FlowCannotBeResumend);
            using (var context = new DataAccessContext())
            {
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId);
                foreach (FlowThread thread in threads.GetActiveThreads(flow, context))
                {
                    // Failed threads go back to Ready with their error cleared, as a retry does.
                    if (IsFailed(thread.ThreadStatus))
                    {
                        thread.ThreadStatus = ThreadStatus.Ready;
                        thread.ErrorMessage.Clear();
                        threads.Update(thread, context);
                    }
                    // Every active thread, failed or not, is queued with no delay so the engine
                    // evaluates it again.
                    DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, thread.Id, TimeSpan.Zero, context);
                }
            }
        }

        public void FinalizeFlowById(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                // Commit comes only after all the thread and flow updates; a refusal or error
                // before it never reaches Commit.
                context.BeginTransaction();
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                // Only a finalized flow refuses; any other status, Paused included, can be
                // finalized.
                if (flow.Status == FlowStatus.Finalized || flow.Status == FlowStatus.AdminFinalized)
                    throw new FunctionalException(Resources.FlowCannotBeFinalized);
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId);
                foreach (FlowThread thread in threads.GetActiveThreads(flow, context))
                {
                    // Threads are marked Finalized but not queued to the engine.
                    thread.ThreadStatus = ThreadStatus.Finalized;
                    threads.Update(thread, context);
                }
                flow.Status = FlowStatus.AdminFinalized;
                flow.TimeFinished = TimestampFactory.Instance.UTCNow;
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).UpdateStatus(flow, context);
                context.Commit();
            }
        }

        public void DeleteFlow(FlowRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Drop(new Flow { Id = req.FlowId }, context);
            }
        }

        /// <summary>
        /// The steps the flow's threads wait on, with their assignees.
        /// </summary>
        public List<FlowStepMessage> GetFlowWaitingStepsByFlowId(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                // LoadFlow is used because the flow's steps are needed to map each thread to its
                // step.
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                var stepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId);
                // Waiting threads with no current step, or with a step not among the flow's steps,
                // are dropped. Two threads waiting on one step give that step twice.
                return DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context)
                    .Where(t => t.ThreadStatus == ThreadStatus.Wait && t.CurrentStepId.HasValue)
                    .Select(t => flow.Steps.Find(s => s.Id == t.CurrentStepId.Value))
                    .Where(s => s != null)
                    .Select(s => FlowAction.ToMessage(s, stepTos.GetByFlowStep(s.Id, context)))
                    .ToList();
            }
        }

        /// <summary>
        /// Runs a failed thread again from the step it failed on.
        /// </summary>
        public void RetryThreadExecutionById(Guid flowId, Guid threadId)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var thread = new FlowThread { Id = threadId, TenantId = TenantId };
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId);
                threads.Fill(thread, context);
                // The flow id check makes sure the thread belongs to the flow named; any status
                // outside the three failed ones refuses.
                if (thread.FlowId != flowId || !IsFailed(thread.ThreadStatus))
                    throw new FunctionalException(Resources.InvalidFlowStatus);
                thread.ThreadStatus = ThreadStatus.Ready;
                thread.ErrorMessage.Clear();
                threads.Update(thread, context);
                DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flowId, threadId, TimeSpan.Zero, context);
            }
        }

        /// <summary>
        /// Moves a thread back to the step before its current one, which runs again.
        /// </summary>
        public System.Threading.Tasks.Task StepBackThreadAsync(FlowThreadRequest req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                var thread = new FlowThread { Id = req.ThreadId, TenantId = TenantId };
                DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).Fill(thread, context);
                // A thread whose current step is not found, or whose step has no PreviousStep,
                // refuses.
                FlowStep current = flow.Steps.Find(s => s.Id == thread.CurrentStepId);
                if (current == null || current.PreviousStep == null)
                    throw new FunctionalException(Resources.FlowCannotBeSteppedBackAlreadyInTargetStep);
                // A new flow step is made from the previous step's template step; the old step is
                // not reused.
                MoveThread(flow, thread, current.PreviousStep.TemplateStep, current, context);
                context.Commit();
            }
            // The work is done synchronously, so the task returned has already completed.
            return System.Threading.Tasks.Task.FromResult(0);
        }

        /// <summary>
        /// Moves the flow's threads back to the template step of the flow step given.
        /// </summary>
        public System.Threading.Tasks.Task StepBackThreadsToStep(FlowStepRequest req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                FlowStep target = flow.Steps.Find(s => s.Id == req.StepId);
                if (target == null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                foreach (FlowThread thread in DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context))
                {
                    FlowStep current = flow.Steps.Find(s => s.Id == thread.CurrentStepId);
                    // One active thread already on the target's template step aborts the whole
                    // call before Commit, so no thread is moved.
                    if (current != null && current.TemplateStepId == target.TemplateStepId)
                        throw new FunctionalException(Resources.FlowCannotBeSteppedBackAlreadyInTargetStep);
                    // current can be null here, and MoveThread then gets null as the step moved
                    // from.
                    MoveThread(flow, thread, target.TemplateStep, current, context);
                }
                context.Commit();
            }
            return System.Threading.Tasks.Task.FromResult(0);
        }

        /// <summary>
        /// Ends the waiting steps named (all of the flow's when none is named): their open tasks
        /// are finalized and their threads evaluated again.
        /// </summary>
        public void FinalizeWaitingSteps(FlowStepOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ResolveSession(context);
                var flow = new Flow { Id = req.FlowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                var stepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId);
                // An empty FlowStepIds means every waiting step; the list must not be null.
                foreach (FlowThread thread in DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context)
                    .Where(t => t.ThreadStatus == ThreadStatus.Wait && t.CurrentStepId.HasValue && (req.FlowStepIds.Count == 0 || req.FlowStepIds.Contains(t.CurrentStepId.Value))))
                {
                    // Only step assignees with no ResponseKey are closed; those already answered
                    // keep their state.
                    foreach (FlowStepTo stepTo in stepTos.GetByFlowStep(thread.CurrentStepId.Value, context).Where(to => to.ResponseKey == null))
                    {
                        stepTo.Progress = 100;
                        stepTo.Status = StepToStatus.Finalized;
                        stepTos.UpdateProgressAndStatus(stepTo, context);
                    }
                    thread.ThreadStatus = ThreadStatus.Ready;
                    DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).Update(thread, context);
                    DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, thread.Id, TimeSpan.Zero, context);
                }
                context.Commit();
            }
        }

        private void MoveThread(Flow flow, FlowThread thread, BusinessLayer.Templates.TemplateStep templateStep, FlowStep from, DataAccessContext context)
        {
            thread.Flow = flow;
            // A new flow step is created from the template step and becomes the thread's current
            // step.
            thread.CurrentStep = EngineAction.CreateFlowStep(flow, templateStep, from, context);
            thread.ThreadStatus = ThreadStatus.Ready;
            DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).Update(thread, context);
            DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, thread.Id, TimeSpan.Zero, context);
        }

        private static bool IsFailed(ThreadStatus status)
        {
            // These three statuses all count as failed, for both resume and retry.
            return status == ThreadStatus.Failed || status == ThreadStatus.AbortedError || status == ThreadStatus.Error;
        }

        /// <summary>
        /// Changes the status only when it equals from, else throws refusal. It runs in a context
        /// of its own with no transaction begun.
        /// </summary>
        private Flow ChangeStatus(Guid flowId, FlowStatus from, FlowStatus to, string refusal)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                var flow = new Flow { Id = flowId };
                var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId);
                flows.Fill(flow, context);
                if (flow.Status != from)
                    throw new FunctionalException(refusal);
                flow.Status = to;
                flows.UpdateStatus(flow, context);
                return flow;
            }
        }
    }
}
