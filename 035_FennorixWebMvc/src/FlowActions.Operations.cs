using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The flow pages' reads (steps, threads, data, roles, history, attachments, actions) and the
    /// operations on flows, threads and tasks, by the flow, task and operation gateways' names.
    /// </summary>
    public partial class FlowActions
    {
        #region Forms

        public Task<bool> IsStartCustomFormMvcAsync(Guid templateId, Guid? versionId)
        {
            return SessionManager.Connector.GetAsync<bool>("IsStartFlowCustomFormMvc", new { templateId, versionId });
        }

        public async Task<bool> IsStartCustomFormMvcAsync(Guid flowId)
        {
            // The template and version come from the flow's info, which costs one more round trip
            // before the form check.
            var flow = await GetFlowInfoAsync(flowId);
            return await IsStartCustomFormMvcAsync(flow.TemplateId, flow.VersionId);
        }

        public Task<bool> IsDisplayCustomFormMvcAsync(Guid flowId)
        {
            return Task.FromResult(IsDisplayCustomFormMvc(flowId));
        }

        public Task<bool> IsEditCustomFormMvcAsync(Guid flowId)
        {
            return Task.FromResult(IsEditCustomFormMvc(flowId));
        }

        public Task<bool> IsDisplayTaskCustomFormMvcAsync(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            return Task.FromResult(IsDisplayTaskCustomFormMvc(flowId, flowStepId));
        }

        /// <summary>
        /// The WebForms pages of a flow's forms, under the site's WebForms base (the custom form's
        /// name is the page).
        /// </summary>
        public string GetStartFlowWebForms(Guid templateId, Guid? versionId)
        {
            // A null versionId concatenates as nothing, leaving "versionId=" with an empty value.
            return WebForm(SessionManager.Connector.Get<CustomFormMessage>("GetStartFlowCustomForm", new { templateId, versionId }), "templateId=" + templateId + "&versionId=" + versionId);
        }

        public string GetStartFlowWebForms(Guid flowId)
        {
            // Blocks until the flow's info arrives, then reads the start form of its template and
            // version.
            var flow = GetFlowInfoAsync(flowId).Result;
            return WebForm(SessionManager.Connector.Get<CustomFormMessage>("GetStartFlowCustomForm", new { templateId = flow.TemplateId, versionId = flow.VersionId }), "flowId=" + flowId);
        }

        public string GetDisplayFlowWebForms(Guid flowId)
        {
            return WebForm(SessionManager.Connector.Get<CustomFormMessage>("GetFlowCustomForm", new { flowId }), "flowId=" + flowId);
        }

        public string GetEditFlowWebForms(Guid flowId)
        {
            return WebForm(SessionManager.Connector.Get<CustomFormMessage>("GetFlowEditCustomForm", new { flowId }), "flowId=" + flowId);
        }

        public string GetTaskResponseWebForms(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            return WebForm(SessionManager.Connector.Get<CustomFormMessage>("GetTaskResponseCustomForm", new { flowId, flowStepId }),
                "flowId=" + flowId + "&taskId=" + flowStepId + "&taskToId=" + flowStepToId);
        }

        private static string WebForm(CustomFormMessage form, string query)
        {
            var model = ToModel(form);
            // Without a form the page name is empty and the result starts with "?", for example
            // "?flowId=" followed by the id.
            return (model?.Name ?? string.Empty) + "?" + query;
        }

        #endregion

        #region Flows and threads

        /// <summary>
        /// Each flow and thread operation below is a PUT named after the back-end operation, and
        /// none returns a value here.
        /// </summary>
        public Task PauseFlow(Guid flowId) => SessionManager.Connector.PutAsync("PauseFlow", new FlowRequest(flowId));

        public Task ResumeFlow(Guid flowId) => SessionManager.Connector.PutAsync("ResumeFlow", new FlowRequest(flowId));

        public Task FinalizeFlow(Guid flowId) => SessionManager.Connector.PutAsync("FinalizeFlow", new FlowRequest(flowId));

        public Task DeleteFlow(Guid flowId) => SessionManager.Connector.PutAsync("DeleteFlow", new FlowRequest(flowId));

        public Task RetryExecution(Guid flowId, Guid threadId) => SessionManager.Connector.PutAsync("RetryThreadExecution", new FlowThreadRequest(flowId, threadId));

        public Task StepBackThread(Guid flowId, Guid threadId) => SessionManager.Connector.PutAsync("StepBackThread", new FlowThreadRequest(flowId, threadId));

        public Task StepBackThreadsToStep(Guid flowId, Guid stepId) => SessionManager.Connector.PutAsync("StepBackThreadsToStep", new FlowStepRequest { FlowId = flowId, StepId = stepId });

        public Task SetStageAlertAsRead(Guid flowId, Guid flowStageId, Guid flowStageToId, bool isOnTimeStageAlert)
        {
            return SessionManager.Connector.PutAsync("SetStageAlertAsRead", new { FlowId = flowId, FlowStageId = flowStageId, FlowStageToId = flowStageToId, IsOnTimeStageAlert = isOnTimeStageAlert });
        }

        public async Task<FlowModel> GetFlowAllData(Guid flowId)
        {
            var flow = await GetFlowInfoAsync(flowId);
            // The data that came with the info call is replaced by the flow's full data from a
            // second call.
            flow.Data = await GetFlowData(flowId);
            return flow;
        }

        public async Task<FlowModel> GetFlowDataWhenStep(Guid flowId, Guid flowStepId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowMessage>("GetFlowDataWhenStep", new FlowStepRequest { FlowId = flowId, StepId = flowStepId }), new FlowModel());
        }

        public async Task<List<DataItemModel>> GetFlowData(Guid flowId)
        {
            var data = await SessionManager.Connector.PutAsync<List<DataMessage>>("GetFlowData", new FlowRequest(flowId));
            // A null Values list on any item would throw while mapping.
            return data.Select(d => new DataItemModel
            {
                DataId = d.DataId,
                Name = d.Name,
                IsMultivalued = d.Values.Count > 1,
                Values = d.Values.Select(v => new DataInstanceValue { Value = v }).ToList()
            }).ToList();
        }

        public async Task<List<RoleItemModel>> GetFlowRoles(Guid flowId)
        {
            var roles = await SessionManager.Connector.PutAsync<List<RoleMessage>>("GetFlowRoles", new FlowRequest(flowId));
            return roles.Select(r => new RoleItemModel
            {
                RoleId = r.RoleId,
                Name = r.Name,
                Members = r.Members.Select(m => new RoleMemberModel { Id = m.Id, Name = m.Name }).ToList()
            }).ToList();
        }

        public async Task<FlowLogModel> GetFlowHistory(Guid flowId)
        {
            var log = await SessionManager.Connector.PutAsync<FlowLogResponse>("GetFlowLog", new FlowRequest(flowId));
            // Action and member are joined by a space, so an empty member name leaves a trailing
            // space.
            return new FlowLogModel { Entries = log.Entries.Select(e => new FlowLogEntryModel { Time = e.TimeStamp, Description = e.ActionName + " " + e.MemberName }).ToList() };
        }

        /// <summary>
        /// The flow's threads, each with the step it stands at, in the package of the version.
        /// </summary>
        public async Task<IEnumerable<FlowThreadModel>> GetFlowThreads(Guid flowId, Guid versionId)
        {
            var threads = await SessionManager.Connector.PutAsync<List<FlowThreadMessage>>("GetFlowThreads", new FlowRequest(flowId));
            var steps = await GetFlowSteps(flowId);
            return threads.Select(t => new FlowThreadModel
            {
                FlowId = t.FlowId,
                ThreadId = t.ThreadId,
                ContainerId = versionId,
                Status = t.Status.ToString(),
                ErrorMessage = t.ErrorMessage,
                FlowStep = steps.FirstOrDefault(s => s.FlowStepId == t.CurrentStepId) ?? new FlowStepModel()
            }).ToList();
        }

        public async Task<List<FlowStepModel>> GetFlowSteps(Guid flowId, Guid? stageId = null, Guid? containerStepId = null)
        {
            var steps = await SessionManager.Connector.PutAsync<List<FlowStepMessage>>("GetFlowSteps", new FlowStepsRequest { FlowId = flowId, StageId = stageId });
            // Each step goes through the same mapping as a single step, so ids and template steps
            // follow the same fallbacks.
            return steps.Select(ToModel).ToList();
        }

        public async Task<FlowStepModel> GetFlowStep(Guid flowId, Guid flowStepId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowStepMessage>("GetFlowStep", new FlowStepRequest { FlowId = flowId, StepId = flowStepId }));
        }

        public async Task<List<FlowStepModel>> GetFlowStepHistory(Guid flowId, Guid flowStepId)
        {
            var steps = await SessionManager.Connector.PutAsync<List<FlowStepMessage>>("GetFlowStepHistory", new FlowStepRequest { FlowId = flowId, StepId = flowStepId });
            return steps.Select(ToModel).ToList();
        }

        /// <summary>
        /// Sets the template step's class and parent on the flow step.
        /// </summary>
        public async Task FillTemplateStep(FlowStepModel flowStep, Guid templateId, Guid versionId, Guid templateStepId)
        {
            var step = await SessionManager.Connector.PutAsync<TemplateStepMessage>("GetTemplateStep",
                new TemplateStepRequest { TemplateStepId = templateStepId, PackageId = versionId });
            // flowStep.TemplateStep must already exist; the step ToModel always creates it. Only
            // the template step's id and class are set here.
            flowStep.TemplateStep.TemplateStepId = templateStepId;
            flowStep.TemplateStep.TemplateStepClassId = step.TemplateStepClassId;
        }

        public async Task<List<AttachmentItemModel>> GetFlowAttachmentsWithVersions(Guid flowId)
        {
            var attachments = await SessionManager.Connector.PutAsync<List<AttachmentResponse>>("GetFlowAttachmentsWithVersions", new FlowRequest(flowId));
            return attachments.Select(a => new AttachmentItemModel
            {
                Id = a.AttachId,
                Name = a.Name,
                Version = a.AttachVersion,
                Size = (int)a.Size,
                CreatedBy = new SimpleUserModel { Id = a.CreatedBy, DisplayName = a.CreatedByName },
                ModifiedBy = new SimpleUserModel { Id = a.ModifiedBy, DisplayName = a.ModifiedByName },
                TimeLastModified = a.Created,
                Versions = a.Versions.Select(v => new AttachmentVersionModel { Id = v }).ToList()
            }).ToList();
        }

        private static FlowStepModel ToModel(FlowStepMessage step)
        {
            return new FlowStepModel
            {
                FlowStepId = step.FlowStepId != Guid.Empty ? step.FlowStepId : step.Id,
                ParentFlowStepId = step.PreviousStepId ?? Guid.Empty,
                FlowStepName = step.Name,
                FlowStepDescription = step.Description,
                TimeStarted = step.TimeStarted,
                TimeEnded = step.TimeEnded,
                TemplateStep = new TemplateStepModel
                {
                    TemplateStepId = step.TemplateStep?.TemplateStepId ?? step.TemplateStepId,
                    TemplateStepClassId = step.TemplateStep?.TemplateStepClassId ?? Guid.Empty
                },
                FlowStepTos = step.StepTos.Select(t => ToModel(t, t.UserId.HasValue ? new SimpleUserModel { Id = t.UserId.Value, DisplayName = t.UserName } : null)).ToList()
            };
        }

        /// <summary>
        /// An addressee of a step with its name (a work queue's as the queue), its answer and its
        /// notice's times, which the addressee read and answered.
        /// </summary>
        private static FlowStepToModel ToModel(FlowStepToMessage stepTo, SimpleUserModel user)
        {
            return new FlowStepToModel
            {
                Id = stepTo.FlowStepToId,
                User = user,
                WorkQueue = stepTo.IsWorkQueue ? new Qframework.Web.Mvc.Models.SimpleSecurityMemberModel { Id = user.Id, Name = user.DisplayName } : null,
                Dispatched = stepTo.Dispatched,
                Delivered = stepTo.Delivered,
                Read = stepTo.Read,
                ReadBy = stepTo.Read.HasValue ? user : null,
                Responded = stepTo.Responded,
                RespondedBy = stepTo.Responded.HasValue ? user : null,
                ResponseKey = stepTo.ResponseKey,
                Progress = stepTo.Progress
            };
        }

        #endregion

        #region Tasks

        /// <summary>
        /// Whether only addressees from outside the organization (e-mail addresses) hold the step.
        /// </summary>
        public bool FlowStepHasOnlyExternalAddressees(List<FlowStepToModel> stepTos)
        {
            // The Count check keeps an empty list false, since All alone would return true for it.
            return stepTos.Count > 0 && stepTos.All(t => t.IsExternal);
        }

        /// <summary>
        /// Notifies, informs or reminds the task's addressee again.
        /// </summary>
        public Task SendTaskNotification(ActionType actionType, Guid flowId, Guid taskId, Guid taskToId, string subject)
        {
            var request = new TaskActionRequest { FlowId = flowId, FlowStepId = taskId, FlowStepToId = taskToId, Message = subject };
            switch (actionType)
            {
                // Remind and Inform expect a Guid back. Every other action type resends the task's
                // notification. The subject always goes as the request's Message.
                case ActionType.Remind:
                    return SessionManager.Connector.PutAsync<Guid>("SendTaskReminder", request);
                case ActionType.Inform:
                    return SessionManager.Connector.PutAsync<Guid>("SendTaskAlert", request);
                default:
                    return SessionManager.Connector.PutAsync("ResendTaskNotification", request);
            }
        }

        /// <summary>
        /// Delegates the task to each member given (the roles' members are added by the back end).
        /// </summary>
        public async Task DelegateTask(Guid flowId, Guid taskId, Guid taskToId, string subject, List<Guid> delegateRoles, List<Guid> members)
        {
            // There is one back-end call per id, members first and then roles, each awaited before
            // the next. A null role list counts as empty, and a role id goes as DelegateUserId. A
            // failure leaves the earlier delegations in place.
            foreach (var member in members.Concat(delegateRoles ?? new List<Guid>()))
                await SessionManager.Connector.PutAsync<Guid>("DelegateTask", new DelegationRequest { FlowId = flowId, FlowStepId = taskId, FlowStepToId = taskToId, DelegateUserId = member });
        }

        public async Task<ActionResponse> GetAction(Guid flowId, Guid flowStepId, Guid flowStepActionId, Guid flowStepActionToId)
        {
            return await SessionManager.Connector.PutAsync<ActionResponse>("GetAction", new ActionRequest { FlowId = flowId, FlowStepId = flowStepId, FlowStepToId = flowStepActionToId });
        }

        public async Task<RespondedEmailTaskModel> RespondEmailTask(RespondEmailTaskRequest request)
        {
            return RespondedEmailTaskModel.From(await SessionManager.Connector.PostAsync<RespondEmailTaskResponse>("RespondEmailTask", request));
        }

        public async Task<RespondedEmailTaskModel> GuestRespondEmailTask(string token, string key, string comment)
        {
            // The tenant is resolved from the session, not taken from the caller.
            return RespondedEmailTaskModel.From(await SessionManager.Connector.PostAsync<RespondEmailTaskResponse>("GuestRespondEmailTask",
                new GuestRespondEmailTaskRequest { Token = token, Key = key, Comment = comment, TenantId = SessionManager.ResolveTenantId() }));
        }

        public TaskModel GetGuestTaskRenderInfo(string token)
        {
            // Blocks the calling thread until the async read completes.
            return GetGuestTaskRenderInfoAsync(token).Result;
        }

        public Task QuickRespondTask(QuickResponseModel response)
        {
            return SessionManager.Connector.PostAsync("QuickRespondTask", new TaskMessage
            {
                FlowId = response.FlowId, FlowStepId = response.FlowStepId, FlowStepToId = response.FlowStepToId,
                ResponseKey = response.ResponseKey, FlowComment = response.Comment
            });
        }

        public Task<bool> CheckFiredQuickResponseStatus(BackgroundResponseCompletedRequest request)
        {
            return SessionManager.Connector.PutAsync<bool>("CheckFiredQuickResponseStatus", request);
        }

        public Task SetGuestActionToAsRead(string token, Guid actionId, Guid actionToId)
        {
            return SessionManager.Connector.PutAsync("SetGuestActionToAsRead", new { Token = token, ActionId = actionId, ActionToId = actionToId });
        }

        #endregion

        #region Guest second factor

        public Task<bool> DoesGuestTaskRequire2FA(string token)
        {
            // Only this check uses the anonymous call. Requesting and validating the code go
            // through the ordinary session PUT.
            return SessionManager.Connector.AnonymousGetAsync<bool>("DoesGuestTaskRequire2FA", new { token });
        }

        public Task<string> RequestGuestTask2FA(string token)
        {
            return SessionManager.Connector.PutAsync<string>("RequestGuestTask2FA", new GuestTokenRequest { Token = token });
        }

        public Task<GuestTask2FAValidationResponse> ValidateGuestTask2FA(string token, string hotp)
        {
            return SessionManager.Connector.PutAsync<GuestTask2FAValidationResponse>("ValidateGuestTask2FA", new GuestTask2FAValidationRequest { Token = token, Hotp = hotp });
        }

        #endregion

        #region Work queue tasks

        /// <summary>
        /// Taking a task is the back end's check-out, and leaving it (357) is its check-in.
        /// </summary>
        public Task TakeTask(Guid flowId, Guid taskId, Guid taskToId) => SessionManager.Connector.PutAsync("CheckOutTask", new WorkQueueTaskRequest(flowId, taskId, taskToId));

        public Task LeaveTask(Guid flowId, Guid taskId, Guid taskToId) => SessionManager.Connector.PutAsync("CheckInTask", new WorkQueueTaskRequest(flowId, taskId, taskToId));

        public Task FileTask(Guid flowId, Guid taskId, Guid taskToId) => SessionManager.Connector.PutAsync("FileTask", new TaskRequest(flowId, taskId, taskToId));

        public Task RestoreTask(Guid flowId, Guid taskId, Guid taskToId) => SessionManager.Connector.PutAsync("RestoreTask", new TaskRequest(flowId, taskId, taskToId));

        public Task AssignTask(Guid flowId, Guid taskId, Guid taskToId, Guid userId)
        {
            // The collection initializer adds the user to the Addressees the request already holds
            // rather than assigning a new list. Addressees must therefore be non-null once the
            // request is constructed.
            return SessionManager.Connector.PutAsync("AssignTask", new TaskActionRequest { FlowId = flowId, FlowStepId = taskId, FlowStepToId = taskToId, Addressees = { userId } });
        }

        #endregion
    }
}
