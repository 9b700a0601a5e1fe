using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Engine
{
    /// <summary>
    /// Runs the flows: a thread runs its step, follows the connections the step returns into the
    /// next steps and goes on until a step waits, fails or ends the flow. Threads due later are
    /// written to the engine's queue, which the engine service processes.
    /// </summary>
    public class EngineAction : BaseAction
    {
        /// <summary>
        /// A thread that keeps running without waiting is stopped after this many steps.
        /// </summary>
        private const int MaxStepsPerRun = 1000;

        public EngineAction()
        {
        }

        public EngineAction(Guid actionId) : base(actionId)
        {
        }

        public VoidResponse QueueProcessFlowThread(FlowThreadRequest req)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetEngineDataAdapter(req.TenantId).WriteThreadToProcessRequest(req.FlowId, req.ThreadId, TimeSpan.Zero, context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Queues every active thread of the flow.
        /// </summary>
        public VoidResponse QueueProcessFlow(FlowRequestWithTenant req)
        {
            using (var context = new DataAccessContext())
            {
                var flow = new Flow { Id = req.FlowId, TenantId = req.TenantId };
                foreach (FlowThread thread in DataAdapterFactory.Instance.GetFlowThreadDataAdapter(req.TenantId).GetActiveThreads(flow, context))
                    DataAdapterFactory.Instance.GetEngineDataAdapter(req.TenantId).WriteThreadToProcessRequest(req.FlowId, thread.Id, TimeSpan.Zero, context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// An event reached the flow: its waiting threads are evaluated again.
        /// </summary>
        public VoidResponse ProcessFlowEvent(FlowEventRequest req)
        {
            return QueueProcessFlow(new FlowRequestWithTenant { FlowId = req.FlowId, TenantId = req.TenantId });
        }

        public VoidResponse QueueProcessFlowThreadAfterProcessingCurrentFlow(FlowThreadQueueRequest req)
        {
            return QueueProcessFlowThread(new FlowThreadRequest(req.FlowId, req.ThreadId, req.TenantId));
        }

        /// <summary>
        /// Processes the thread now, unless another engine holds its flow: then it is queued.
        /// </summary>
        public VoidResponse ProcessFlowThreadOrQueueIfBusy(FlowThreadRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var thread = new FlowThread { Id = req.ThreadId, FlowId = req.FlowId, TenantId = req.TenantId };
                if (DataAdapterFactory.Instance.GetFlowThreadDataAdapter(req.TenantId).IsLocked(thread, context))
                    return QueueProcessFlowThread(req);
            }
            return ProcessFlowThread(req);
        }

        public VoidResponse ProcessFlowThread(FlowThreadRequest req)
        {
            using (var context = new DataAccessContext())
            {
                context.BeginTransaction();
                ProcessThread(req.TenantId, req.FlowId, req.ThreadId, context);
                context.Commit();
            }
            return new VoidResponse();
        }

        /// <summary>
        /// Processes every thread of the queue that is due now; the number processed.
        /// </summary>
        public int ProcessQueuedThreads()
        {
            List<Tuple<Guid, Guid, Guid>> due;
            using (var context = new DataAccessContext())
            {
                due = DataAdapterFactory.Instance.GetEngineDataAdapter(null).GetThreadsToProcess(context);
            }
            foreach (var item in due)
            {
                using (var context = new DataAccessContext())
                {
                    context.BeginTransaction();
                    DataAdapterFactory.Instance.GetEngineDataAdapter(item.Item1).ReleaseThreadToProcessRequest(item.Item2, item.Item3, context);
                    try
                    {
                        ProcessThread(item.Item1, item.Item2, item.Item3, context);
                        context.Commit();
                    }
                    catch (Exception exception)
                    {
                        context.Rollback();
                        Tracer.Instance.Trace(exception.Message, exception);
                        MarkThreadFailed(item.Item1, item.Item2, item.Item3, exception.Message);
                    }
                }
            }
            return due.Count;
        }

        public void FinalizeFlowThreadById(Guid flowId, Guid threadId, Guid tenantId, Guid actionId)
        {
            using (var context = new DataAccessContext())
            {
                var thread = new FlowThread { Id = threadId, TenantId = tenantId };
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId);
                threads.Fill(thread, context);
                thread.ThreadStatus = ThreadStatus.Finalized;
                threads.Update(thread, context);
            }
        }

        /// <summary>
        /// Loads a flow with its template version, data, roles, attachments and steps.
        /// </summary>
        internal static Flow LoadFlow(Guid tenantId, Guid flowId, DataAccessContext context)
        {
            var flow = new Flow { Id = flowId };
            var flows = DataAdapterFactory.Instance.GetFlowDataAdapter(tenantId);
            flows.Fill(flow, context);
            flow.TemplateVersion = DataAdapterFactory.Instance.GetTemplateRunTimeDataAdapter(tenantId).GetTemplateVersion(flow.TemplateVersionId, context);
            flows.FillFlowData(flow, context);
            DataAdapterFactory.Instance.GetFlowRoleDataAdapter(tenantId).FillFlowRoles(flow, context);
            DataAdapterFactory.Instance.GetFlowAttachmentDataAdapter(tenantId).FillFlowAttachments(flow, context);
            flow.Steps = DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId).GetFlowSteps(flowId, context);
            foreach (FlowStep step in flow.Steps)
            {
                step.TemplateStep = flow.TemplateVersion.FindStep(step.TemplateStepId);
                step.Flow = flow;
                if (step.PreviousStepId.HasValue)
                    step.PreviousStep = flow.Steps.Find(s => s.Id == step.PreviousStepId.Value);
            }
            return flow;
        }

        /// <summary>
        /// Creates the first thread of a new flow on the given template step and runs it.
        /// </summary>
        internal static FlowThread StartThread(Flow flow, TemplateStep startStep, Guid actionId, DataAccessContext context)
        {
            var thread = new FlowThread { Id = Guid.NewGuid(), FlowId = flow.Id, TenantId = flow.TenantId, Flow = flow, ThreadStatus = ThreadStatus.Ready };
            thread.CurrentStep = CreateFlowStep(flow, startStep, null, context);
            DataAdapterFactory.Instance.GetFlowThreadDataAdapter(flow.TenantId).Insert(thread, context);
            new EngineAction(actionId).RunThread(thread, context);
            return thread;
        }

        private void ProcessThread(Guid tenantId, Guid flowId, Guid threadId, DataAccessContext context)
        {
            Flow flow = LoadFlow(tenantId, flowId, context);
            if (flow.Status == FlowStatus.Paused || flow.Status == FlowStatus.Finalized || flow.Status == FlowStatus.AdminFinalized)
                return;
            var thread = new FlowThread { Id = threadId, TenantId = tenantId };
            DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId).Fill(thread, context);
            thread.Flow = flow;
            thread.CurrentStep = flow.Steps.Find(s => s.Id == thread.CurrentStepId);
            if (thread.ParentThreadId.HasValue)
                thread.ParentThread = new FlowThread { Id = thread.ParentThreadId.Value, TenantId = tenantId, Flow = flow };
            if (thread.CurrentStep == null || IsOver(thread.ThreadStatus))
                return;
            RunThread(thread, context);
        }

        /// <summary>
        /// Runs the thread's steps until one waits, fails or ends the flow, then saves the flow.
        /// </summary>
        internal void RunThread(FlowThread thread, DataAccessContext context)
        {
            Flow flow = thread.Flow;
            Guid tenantId = flow.TenantId;
            var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId);
            var stepTos = DataAdapterFactory.Instance.GetFlowStepToDataAdapter(tenantId);
            for (int count = 0; count < MaxStepsPerRun; count++)
            {
                FlowStep current = thread.CurrentStep;
                current.FlowStepTos = stepTos.GetByFlowStep(current.Id, context);
                StepBase step = CreateStep(current.TemplateStep);
                step.ActionId = ActionGuid;
                step.ReadContext = context;
                step.WriteContext = context;

                // A step that waits on something outside the flow (a bot's job) leaves its thread Waiting;
                // a step begun before its thread failed (a user task answered) is evaluated, not begun again.
                bool waiting = thread.ThreadStatus == ThreadStatus.Wait || thread.ThreadStatus == ThreadStatus.Pending || thread.ThreadStatus == ThreadStatus.Waiting
                    || current.StepStatus == StepStatus.OnProgress;
                FlowStepConnection connection = waiting ? step.EvaluateWait(thread, tenantId) : step.Execute(thread, tenantId);
                SaveFlow(flow, context);
                if (!waiting)
                    DataAdapterFactory.Instance.GetLicenseUsageDataAdapter(tenantId).AddStepExecutionPoints(flow.Id, current.Id, step.GetExecutionPoints(false), current.TemplateStepId,
                        flow.TemplateVersionId, flow.TemplateVersion.TemplateId, context);
                DataAdapterFactory.Instance.GetFlowStepDataAdapter(tenantId).UpdateStatus(current, context);

                if (connection == null)
                {
                    if (thread.ThreadStatus == ThreadStatus.Ended || thread.ThreadStatus == ThreadStatus.Finished)
                        EndThread(thread, context);
                    else if ((thread.ThreadStatus == ThreadStatus.Wait || thread.ThreadStatus == ThreadStatus.Pending || thread.ThreadStatus == ThreadStatus.Waiting) && thread.Delay != TimeSpan.MaxValue)
                        DataAdapterFactory.Instance.GetEngineDataAdapter(tenantId).WriteThreadToProcessRequest(flow.Id, thread.Id, thread.Delay, context);
                    threads.Update(thread, context);
                    return;
                }

                List<TemplateStep> next = GetNextSteps(flow.TemplateVersion, current.TemplateStep, connection);
                if (next.Count == 0)
                {
                    thread.ThreadStatus = ThreadStatus.Ended;
                    EndThread(thread, context);
                    threads.Update(thread, context);
                    return;
                }
                if (thread.ThreadStatus == ThreadStatus.Waiting)
                {
                    // A diverging gateway: the thread waits on it while each branch runs in a
                    // thread of its own, which its converging gateway joins.
                    foreach (TemplateStep branch in next)
                    {
                        var child = new FlowThread { Id = Guid.NewGuid(), FlowId = flow.Id, TenantId = tenantId, Flow = flow, ParentThread = thread, ThreadStatus = ThreadStatus.Ready };
                        child.CurrentStep = CreateFlowStep(flow, branch, current, context);
                        threads.Insert(child, context);
                        DataAdapterFactory.Instance.GetEngineDataAdapter(tenantId).WriteThreadToProcessRequest(flow.Id, child.Id, TimeSpan.Zero, context);
                    }
                    threads.Update(thread, context);
                    return;
                }
                thread.CurrentStep = CreateFlowStep(flow, next[0], current, context);
                thread.ThreadStatus = ThreadStatus.Ready;
                threads.Update(thread, context);
            }
            thread.ThreadStatus = ThreadStatus.Failed;
            thread.ErrorMessage.AppendLine("The thread ran " + MaxStepsPerRun + " steps without waiting.");
            threads.Update(thread, context);
        }

        /// <summary>
        /// Makes the run-time step of a template step from its class, with its configuration.
        /// </summary>
        internal static StepBase CreateStep(TemplateStep templateStep)
        {
            Type type = Type.GetType(templateStep.StepClass, true);
            var step = (StepBase)Activator.CreateInstance(type);
            step.LoadConfiguration(templateStep.Configuration, null);
            var userConfig = step.Configuration as UserStepConfigBase;
            if (userConfig != null)
                userConfig.Addressees = templateStep.AddresseeRoles.Select(role => new TemplateStepAddresseeMessage { RoleId = role }).ToList();
            return step;
        }

        /// <summary>
        /// The template steps a connection leads to: the steps it names, else the connections
        /// leaving through the connectors it names ("_Default" the default connection, "_Error"
        /// the error one).
        /// </summary>
        internal static List<TemplateStep> GetNextSteps(TemplateVersion version, TemplateStep from, FlowStepConnection connection)
        {
            var targets = new List<Guid>();
            if (connection.NextSteps != null && connection.NextSteps.Length > 0)
            {
                targets.AddRange(connection.NextSteps);
            }
            else
            {
                foreach (TemplateStepConnection candidate in version.Connections.Where(c => c.FromTemplateStepId == from.Id))
                {
                    bool matches = connection.ConnectorNames.Contains("_Default") ? candidate.IsDefault
                        : connection.ConnectorNames.Contains("_Error") ? candidate.IsError
                        : !candidate.IsError && !candidate.IsDefault && (candidate.FromTemplateStepConnectorId == null || connection.ConnectorNames.Contains(candidate.FromTemplateStepConnectorId));
                    if (matches)
                        targets.Add(candidate.ToTemplateStepId);
                }
            }
            if (connection.TemplateStepFilter != null)
                targets = targets.Where(connection.TemplateStepFilter.Contains).ToList();
            return targets.Distinct().Select(version.FindStep).Where(s => s != null).ToList();
        }

        /// <summary>
        /// Records the flow step of a template step; a user step gets one task for each member of
        /// the flow roles its configuration addresses, and one that sends notifications queues their mails.
        /// </summary>
        internal static FlowStep CreateFlowStep(Flow flow, TemplateStep templateStep, FlowStep previous, DataAccessContext context)
        {
            var step = new FlowStep
            {
                Id = Guid.NewGuid(),
                FlowId = flow.Id,
                TemplateStepId = templateStep.Id,
                TemplateStep = templateStep,
                Name = templateStep.Name,
                FlowStepName = templateStep.Name,
                Description = templateStep.Description,
                StepStatus = StepStatus.Normal,
                TimeStarted = TimestampFactory.Instance.UTCNow,
                PreviousStep = previous,
                Flow = flow,
                PreviousStepId = previous == null ? (Guid?)null : previous.Id
            };
            DataAdapterFactory.Instance.GetFlowStepDataAdapter(flow.TenantId).Insert(step, context);
            flow.Steps.Add(step);

            StepBase runTime = CreateStep(templateStep);
            var userConfig = runTime.Configuration as UserStepConfigBase;
            if (userConfig != null)
            {
                var assigned = new HashSet<Guid>();
                foreach (var addressee in userConfig.Addressees)
                {
                    FlowRole role = flow.FindRole(addressee.RoleId);
                    if (role == null)
                        continue;
                    foreach (IFlowRoleMember member in role.Members)
                    {
                        if (!assigned.Add(member.Id))
                            continue;
                        // A work queue's task waits in the queue until one of its members takes it.
                        var node = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(flow.TenantId).GetNode(member.Id, context);
                        var stepTo = new FlowStepTo { FlowStepId = step.Id, FlowId = flow.Id, UserId = member.Id, Status = node != null && node.IsWorkQueue ? StepToStatus.Waiting : StepToStatus.Normal };
                        DataAdapterFactory.Instance.GetFlowStepToDataAdapter(flow.TenantId).Insert(stepTo, context);
                        step.FlowStepTos.Add(stepTo);
                    }
                }
                var mailStep = runTime as IMailStep;
                if ((templateStep.SendsNotifications || userConfig.SendsNotifications) && mailStep != null)
                    QueueStepMails(flow, step, mailStep.Subject, context);
            }
            return step;
        }

        /// <summary>
        /// Queues the mail of a user step that sends notifications to each addressee with an e-mail:
        /// the step's subject (its tags replaced), the flow and task named in the body.
        /// </summary>
        private static void QueueStepMails(Flow flow, FlowStep step, string subject, DataAccessContext context)
        {
            foreach (FlowStepTo stepTo in step.FlowStepTos)
            {
                var user = new User { Id = stepTo.UserId ?? Guid.Empty };
                DataAdapterFactory.Instance.GetUserDataAdapter(flow.TenantId).Fill(user, context);
                if (string.IsNullOrEmpty(user.Email))
                    continue;
                DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().PersistNotification(new SenderNotification
                {
                    TenantId = flow.TenantId,
                    MailType = MailType.InteractiveStepMessage,
                    ToId = user.Id,
                    FlowId = flow.Id,
                    FlowStepId = step.Id,
                    Email = user.Email,
                    Subject = string.IsNullOrEmpty(subject) ? subject : TagMatchEvaluator.ReplaceTags(subject, flow, flow.TenantId, context),
                    Body = "Flow: " + flow.Name + Environment.NewLine + "Task: " + step.Name,
                    MailFormat = MailFormat.Text,
                    Status = NotificationStatus.Pending,
                    PushStatus = NotificationStatus.Sent
                }, context);
            }
        }

        private static void SaveFlow(Flow flow, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetFlowDataAdapter(flow.TenantId).SaveFlowData(flow, context);
            DataAdapterFactory.Instance.GetFlowRoleDataAdapter(flow.TenantId).SaveFlowRoles(flow, context);
        }

        /// <summary>
        /// A thread that ended ends its flow once no other thread of the flow is active; a thread
        /// that waits on its diverging gateway for the branches it forked does not count.
        /// </summary>
        private static void EndThread(FlowThread thread, DataAccessContext context)
        {
            Flow flow = thread.Flow;
            var all = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(flow.TenantId).GetFlowThreads(flow.Id, context);
            bool othersActive = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(flow.TenantId).GetActiveThreads(flow, context)
                .Any(t => t.Id != thread.Id && !(t.ThreadStatus == ThreadStatus.Waiting && all.Any(c => c.ParentThreadId == t.Id)));
            if (othersActive)
                return;
            flow.Status = FlowStatus.Finalized;
            flow.TimeFinished = TimestampFactory.Instance.UTCNow;
            DataAdapterFactory.Instance.GetFlowDataAdapter(flow.TenantId).UpdateStatus(flow, context);
            // The step that started the flow and waits for it to end (a call activity) runs again.
            foreach (FlowStep starter in DataAdapterFactory.Instance.GetFlowStepDataAdapter(flow.TenantId).GetStepsStartingFlow(flow.Id, context))
            {
                FlowThread waiting = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(flow.TenantId).GetFlowThreads(starter.FlowId, context).FirstOrDefault(t => t.CurrentStepId == starter.Id);
                if (waiting != null)
                    DataAdapterFactory.Instance.GetEngineDataAdapter(flow.TenantId).WriteThreadToProcessRequest(starter.FlowId, waiting.Id, TimeSpan.Zero, context);
            }
        }

        private static bool IsOver(ThreadStatus status)
        {
            return status == ThreadStatus.Ended || status == ThreadStatus.Finished || status == ThreadStatus.Finalized || status == ThreadStatus.Cancelled;
        }

        /// <summary>
        /// Marks the thread failed with the error and takes it from the queue (the rollback gave it back), where a retry puts it again.
        /// </summary>
        private static void MarkThreadFailed(Guid tenantId, Guid flowId, Guid threadId, string message)
        {
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetEngineDataAdapter(tenantId).ReleaseThreadToProcessRequest(flowId, threadId, context);
                var thread = new FlowThread { Id = threadId, TenantId = tenantId };
                var threads = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(tenantId);
                threads.Fill(thread, context);
                thread.ThreadStatus = ThreadStatus.Failed;
                thread.ErrorMessage.AppendLine(message);
                threads.Update(thread, context);
            }
        }
    }
}
