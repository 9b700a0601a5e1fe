using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Steps.Configuration;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// The tasks of the flows: the assignments of their user steps, read and responded.
    /// </summary>
    public partial class TaskAction : FlowActionBase
    {
        public TaskAction()
        {
        }

        public TaskAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// The step must belong to the loaded flow and the assignment to that step; otherwise the
        /// request fails as if neither existed. The message carries the whole flow's data along
        /// with the task.
        /// </summary>
        public TaskMessage GetTask(TaskRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                FlowStep step = flow.Steps.Find(s => s.Id == req.FlowStepId);
                FlowStepTo stepTo = GetStepTo(req.FlowStepToId, context);
                if (step == null || stepTo.FlowStepId != step.Id)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                var message = new TaskMessage
                {
                    FlowId = flow.Id,
                    FlowStepId = step.Id,
                    FlowStepToId = stepTo.FlowStepToId,
                    ResponseKey = stepTo.ResponseKey,
                    Progress = stepTo.Progress,
                    TaskName = step.Name,
                    TaskDescription = step.Description,
                    FlowCorrelativeId = flow.CorrelativeId,
                    FlowName = flow.Name,
                    FlowDescription = flow.Description,
                    TemplateId = flow.TemplateVersion.TemplateId,
                    VersionId = flow.TemplateVersionId,
                    TemplateVersionName = flow.TemplateVersion.Name
                };
                message.Data.AddRange(FlowAction.ToDataMessages(flow));
                return message;
            }
        }

        /// <summary>
        /// The open tasks of the operation's user.
        /// </summary>
        public List<FlowStepToMessage> GetPendingTasks()
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                return DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).GetPendingByUser(UserId, context)
                    .Select(to => new FlowStepToMessage { FlowStepToId = to.FlowStepToId, UserId = to.UserId, Status = to.Status, Progress = to.Progress, ResponseKey = to.ResponseKey, Comments = to.Comments })
                    .ToList();
            }
        }

        /// <summary>
        /// Records the response of a task with the data it carries, and runs the flow's thread
        /// that waits on the task's step. A flow that is not active refuses responses.
        /// </summary>
        /// <summary>
        /// Records the response the task site sends: its data values, attachments and comment.
        /// </summary>
        public async Task<RespondTaskResponse> RespondAsync(Fennorix.BusinessLayer.Messages.Qform.Tasks.RespondTaskRequest req)
        {
            // ToLegacyRequest and AddAttachments then always get a list, never null.
            if (req.Attachments == null)
                req.Attachments = new List<AttachmentMessage>();
            TaskMessage message = req.ToLegacyRequest();
            message.Data.AddRange(FlowAction.ToDataMessages(req.DataIdsWithValues));
            // The inner RespondAsync works synchronously and returns a completed task, so
            // everything is saved before these ids are returned.
            await RespondAsync(message);
            return new RespondTaskResponse { FlowId = req.FlowId, FlowStepId = req.FlowStepId, FlowStepToId = req.FlowStepToId };
        }

        /// <summary>
        /// The response key is checked before any transaction opens, so an empty key never reaches
        /// the data store.
        /// </summary>
        public Task RespondAsync(TaskMessage req)
        {
            if (string.IsNullOrEmpty(req.ResponseKey))
                throw new FunctionalException(Resources.InvalidTaskResponse);
            using (var context = new DataAccessContext())
            {
                // The assignment, comment, flow data, attachments and thread request are written
                // in this one transaction, committed only after every check has passed.
                context.BeginTransaction();
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                if (flow.Status != FlowStatus.Active)
                    throw new FunctionalException(Resources.InvalidFlowStatus);
                FlowStepTo stepTo = GetStepTo(req.FlowStepToId, context);
                // An assignment that already has a response key refuses a second response, as does
                // one of another flow or step.
                if (stepTo.FlowId != flow.Id || stepTo.FlowStepId != req.FlowStepId || stepTo.ResponseKey != null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);

                stepTo.ResponseKey = req.ResponseKey;
                stepTo.Comments = req.FlowComment;
                // Progress 100 and ResponseSent mark the assignment done. The response key set
                // here is what later makes the task read only and refuses any change to it.
                stepTo.Progress = 100;
                stepTo.Status = StepToStatus.ResponseSent;
                DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).UpdateResponse(stepTo, context);
                // The comment is kept on the assignment and, when not empty, also in the flow's
                // comment list.
                if (!string.IsNullOrEmpty(req.FlowComment))
                    DataAdapterFactory.Instance.GetFlowCommentDataAdapter(TenantId).Insert(flow.Id, req.FlowStepId, UserId, req.FlowComment, context);

                // Data is applied to the loaded flow before the flow's data is saved. Attachments
                // are added after that.
                FlowAction.ApplyData(flow, req.Data);
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).SaveFlowData(flow, context);
                FlowAction.AddAttachments(flow, req.Attachments, UserId, context);

                // Only the first active thread whose current step is the task's step is queued.
                // With no thread waiting, the response is still recorded but no thread is queued.
                FlowThread waiting = DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetActiveThreads(flow, context)
                    .FirstOrDefault(t => t.CurrentStepId == req.FlowStepId);
                if (waiting != null)
                    DataAdapterFactory.Instance.GetEngineDataAdapter(TenantId).WriteThreadToProcessRequest(flow.Id, waiting.Id, TimeSpan.Zero, context);
                context.Commit();
            }
            return Task.FromResult(0);
        }

        /// <summary>
        /// What a guest's task form shows: the task, its flow's data, roles and comments, and the
        /// responses it offers; read only once responded.
        /// </summary>
        public Fennorix.BusinessLayer.Messages.Qform.Tasks.GuestTaskRenderInfoResponse GetGuestTaskRenderInfo(GuestTaskRequest req)
        {
            // The request's tenant replaces the session's only when one is given.
            if (req.TenantId != Guid.Empty)
                TenantId = req.TenantId;
            return RenderInfo(new Fennorix.BusinessLayer.Messages.Qform.Tasks.GuestTaskRenderInfoResponse(), req.FlowId, req.FlowStepId, req.FlowStepToId);
        }

        /// <summary>
        /// What the task site's task form shows, as for a guest, with the step's custom form.
        /// </summary>
        public Fennorix.BusinessLayer.Messages.Qform.Tasks.TaskRenderInfoResponse GetTaskRenderInfo(Fennorix.BusinessLayer.Messages.Qform.Tasks.TaskRenderInfoRequest req)
        {
            return RenderInfo(new Fennorix.BusinessLayer.Messages.Qform.Tasks.TaskRenderInfoResponse(), req.FlowId, req.TaskId, req.TaskToId);
        }

        /// <summary>
        /// Shared by the guest and the task site forms. The step must belong to the flow and the
        /// assignment to the step. GetAction opens its own context and loads the flow again.
        /// </summary>
        private T RenderInfo<T>(T response, Guid flowId, Guid flowStepId, Guid flowStepToId) where T : Fennorix.BusinessLayer.Messages.Qform.Tasks.TaskRenderInfoResponse
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, flowId, context);
                FlowStep step = flow.Steps.Find(s => s.Id == flowStepId);
                FlowStepTo stepTo = GetStepTo(flowStepToId, context);
                if (step == null || stepTo.FlowStepId != step.Id)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                var configuration = EngineAction.CreateStep(step.TemplateStep).Configuration;
                var userConfiguration = configuration as UserStepConfigBase;
                response.Id = stepTo.FlowStepToId;
                // A configuration that is not a user step, or one with an empty form id, gives no
                // custom form.
                response.CustomFormId = userConfiguration == null || userConfiguration.CustomFormId == Guid.Empty ? (Guid?)null : userConfiguration.CustomFormId;
                response.VersionId = flow.TemplateVersionId;
                response.FlowId = flow.Id;
                response.FlowStepId = step.Id;
                response.FlowStepToId = stepTo.FlowStepToId;
                response.TemplateStepId = step.TemplateStepId;
                response.TaskName = step.Name;
                // Read by name: a configuration without a string Subject property gives a null
                // subject.
                response.Subject = configuration.GetType().GetProperty("Subject")?.GetValue(configuration) as string;
                // An unanswered task shows an empty response key rather than null.
                response.IsReadOnly = stepTo.ResponseKey != null;
                response.ResponsesConfiguration = new Fennorix.BusinessLayer.Messages.Qform.Tasks.ResponsesConfigurationResponse { ResponseKey = stepTo.ResponseKey ?? string.Empty };
                response.FlowDatas.AddRange(flow.Data.Select(d => new Fennorix.Angular.Messages.Flow.FlowDataResponse { Id = d.TemplateData.Id, Name = d.TemplateData.Name, Value = d.Value }));
                response.FlowRoles.AddRange(flow.Roles.Select(r =>
                {
                    var role = new Fennorix.BusinessLayer.Messages.Qform.Flow.FlowRoleResponse { Id = r.TemplateRole, Name = r.Name, AllowsMultipleMembers = r.IsMultiUser };
                    role.Members.AddRange(r.Members.Select(m => new Fennorix.BusinessLayer.Messages.Qform.Organization.RoleMemberResponse { Id = m.Id }));
                    return role;
                }));
                // A comment whose step is not among the flow's steps gets a null step name.
                response.Comments.AddRange(DataAdapterFactory.Instance.GetFlowCommentDataAdapter(TenantId).GetComments(flow.Id, context)
                    .Select(c => new Fennorix.BusinessLayer.Messages.Qform.Flow.FlowCommentResponse { Comment = c.Item4, Date = c.Item5, FlowStepName = flow.Steps.Find(s => s.Id == c.Item2)?.Name }));
                // Each offered response is both the key and the shown value.
                response.ResponsesConfiguration.Responses.AddRange(GetAction(new ActionRequest { FlowId = flow.Id, FlowStepId = step.Id, FlowStepToId = stepTo.FlowStepToId }).Responses
                    .Select(r => new Fennorix.BusinessLayer.Messages.Qform.Tasks.TaskResponseResponse { Key = r, Value = r }));
                return response;
            }
        }

        /// <summary>
        /// The guest's task form with the guest's address and the token it answers with.
        /// </summary>
        public Fennorix.BusinessLayer.Messages.Qform.Tasks.GuestTaskRenderInfoResponse TransformItem(Fennorix.BusinessLayer.Messages.Qform.Tasks.GuestTaskRenderInfoResponse response, string email, string token)
        {
            response.Email = email;
            response.Token = token;
            return response;
        }

        /// <summary>
        /// Gives the same content as GetTask.
        /// </summary>
        public TaskMessage GetTaskRenderInfo(TaskRequest req)
        {
            return GetTask(req);
        }

        /// <summary>
        /// The responses the task's step offers: its final and terminal responses.
        /// </summary>
        public ActionResponse GetAction(ActionRequest req)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                Flow flow = EngineAction.LoadFlow(TenantId, req.FlowId, context);
                FlowStep step = flow.Steps.Find(s => s.Id == req.FlowStepId);
                // Only the step is checked here, not the assignment.
                if (step == null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                var response = new ActionResponse();
                var configuration = EngineAction.CreateStep(step.TemplateStep).Configuration;
                // Final responses come first, then the terminal ones not already listed. For
                // example, final [Approve, Reject] and terminal [Reject, Cancel] give [Approve,
                // Reject, Cancel]. A property that is missing or not a List<string> adds nothing.
                foreach (string name in new[] { "FinalResponses", "TerminalResponses" })
                {
                    var responses = configuration.GetType().GetProperty(name)?.GetValue(configuration) as List<string>;
                    if (responses != null)
                        response.Responses.AddRange(responses.Where(r => !response.Responses.Contains(r)));
                }
                return response;
            }
        }

        /// <summary>
        /// Queues a reminder mail to the task's assignee; the notification's id.
        /// </summary>
        public Guid SendTaskReminder(TaskActionRequest req)
        {
            return QueueNotification(req.FlowId, req.FlowStepId, req.FlowStepToId, MailType.InteractiveActionMessage, req.Message);
        }

        public Guid SendTaskAlert(TaskActionRequest req)
        {
            return QueueNotification(req.FlowId, req.FlowStepId, req.FlowStepToId, MailType.StageAlert, req.Message);
        }

        public void ResendTaskNotification(TaskActionRequest req)
        {
            // The notification's id is not returned here.
            QueueNotification(req.FlowId, req.FlowStepId, req.FlowStepToId, MailType.InteractiveStepMessage, req.Message);
        }

        /// <summary>
        /// The SHA-256 hash of the task as it is responded (its flow, step, response and data),
        /// which a signature signs.
        /// </summary>
        public Task<byte[]> GetTaskHash(TaskMessage req)
        {
            // The hashed text is flow|step|assignment|response, then "|dataId=v1;v2" for each
            // datum. For example, values [a, b] add "|id=a;b". Data is ordered by id, so the order
            // it arrives in never changes the hash. A null response key adds nothing after its
            // bar. Any change to this text changes every hash, so signatures over the old text
            // would no longer match.
            var text = new System.Text.StringBuilder();
            text.Append(req.FlowId).Append('|').Append(req.FlowStepId).Append('|').Append(req.FlowStepToId).Append('|').Append(req.ResponseKey);
            foreach (var data in req.Data.OrderBy(d => d.DataId))
                text.Append('|').Append(data.DataId).Append('=').Append(string.Join(";", data.Values));
            using (var sha = System.Security.Cryptography.SHA256.Create())
                return Task.FromResult(sha.ComputeHash(System.Text.Encoding.UTF8.GetBytes(text.ToString())));
        }

        /// <summary>
        /// Takes a work-queue task: it stays the queue's, with the user as its lock holder.
        /// </summary>
        public VoidResponse CheckOutTask(WorkQueueTaskRequest req)
        {
            return ChangeStepTo(req.FlowStepToId, to => to.LockedById = UserId);
        }

        /// <summary>
        /// Gives a checked-out work-queue task back to its queue.
        /// </summary>
        public VoidResponse CheckInTask(WorkQueueTaskRequest req)
        {
            return ChangeStepTo(req.FlowStepToId, to => to.LockedById = null);
        }

        /// <summary>
        /// Gives a work-queue task to a member of the queue: it stays the queue's, with the member
        /// as the one who has it.
        /// </summary>
        public VoidResponse AssignTask(TaskActionRequest req)
        {
            // The request needs at least one addressee. Only the first is used.
            return ChangeStepTo(req.FlowStepToId, to => { to.LockedById = req.Addressees[0]; to.Status = StepToStatus.Assigned; });
        }

        public VoidResponse FileTask(TaskRequest req)
        {
            return ChangeStepTo(req.FlowStepToId, to => to.Status = StepToStatus.Filed);
        }

        /// <summary>
        /// Puts a filed work-queue task back in its queue.
        /// </summary>
        public VoidResponse RestoreTask(TaskRequest req)
        {
            return ChangeStepTo(req.FlowStepToId, to => to.Status = StepToStatus.Waiting);
        }

        /// <summary>
        /// Hands the task to another user; the task's id.
        /// </summary>
        public Guid DelegateTask(Fennorix.BusinessLayer.Messages.Engine.DelegationRequest req)
        {
            // Delegation replaces the assignee itself. The id returned is the request's own.
            ChangeStepTo(req.FlowStepToId, to => { to.UserId = req.DelegateUserId; to.Status = StepToStatus.Assigned; });
            return req.FlowStepToId;
        }

        /// <summary>
        /// Shared by the work-queue and delegation calls. An assignment that already has a response
        /// refuses every change, with the same error as a missing one.
        /// </summary>
        private VoidResponse ChangeStepTo(Guid flowStepToId, Action<FlowStepTo> change)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                FlowStepTo stepTo = GetStepTo(flowStepToId, context);
                if (stepTo.ResponseKey != null)
                    throw new FunctionalException(Resources.FlowOrFlowStepDoesNotExist);
                change(stepTo);
                DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).UpdateUserAndStatus(stepTo, context);
            }
            return new VoidResponse();
        }

        /// <summary>
        /// The flow is loaded for its name, which becomes the subject, and the assignee for the
        /// address. The notification is only stored: pending for mail, plain text, and push already
        /// marked as sent.
        /// </summary>
        private Guid QueueNotification(Guid flowId, Guid flowStepId, Guid flowStepToId, MailType mailType, string message)
        {
            using (var context = new DataAccessContext())
            {
                ResolveSession(context);
                FlowStepTo stepTo = GetStepTo(flowStepToId, context);
                var flow = new Flow { Id = flowId };
                DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).Fill(flow, context);
                var user = new User { Id = stepTo.UserId ?? Guid.Empty };
                DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).Fill(user, context);
                var notification = new SenderNotification
                {
                    TenantId = TenantId,
                    ActionId = ActionGuid,
                    MailType = mailType,
                    ToId = user.Id,
                    UserId = UserId,
                    FlowId = flowId,
                    FlowStepId = flowStepId,
                    Email = user.Email,
                    Subject = flow.Name,
                    Body = message,
                    MailFormat = MailFormat.Text,
                    Status = NotificationStatus.Pending,
                    PushStatus = NotificationStatus.Sent
                };
                DataAdapterFactory.Instance.GetEngineNotificationDataAdapter().PersistNotification(notification, context);
                return notification.NotificationId;
            }
        }

        /// <summary>
        /// The assignment is read by id alone and is not checked against any flow here. The callers
        /// that need it compare its flow or step.
        /// </summary>
        private FlowStepTo GetStepTo(Guid flowStepToId, DataAccessContext context)
        {
            var stepTo = new FlowStepTo { FlowStepToId = flowStepToId };
            DataAdapterFactory.Instance.GetFlowStepToDataAdapter(TenantId).Fill(stepTo, context);
            return stepTo;
        }
    }
}
