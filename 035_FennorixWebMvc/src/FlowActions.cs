using System;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Properties;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.Exceptions;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's flow operations of the Backend API: each call names the back-end operation and
    /// turns its flow and task messages into the forms' models and back.
    /// </summary>
    public partial class FlowActions : FennorixActions
    {
        public FlowActions()
        {
        }

        public FlowActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Ends the steps that wait for the guest's external signature named by the token.
        /// </summary>
        public void FinalizeWaitingStepsAsGuest(string token)
        {
            // Synchronous, so the call waits for the back end's answer.
            SessionManager.Connector.Put("FinalizeWaitingStepsAsGuest", new { Token = token });
        }

        #region Custom forms

        public async Task<CustomFormModel> GetStartFlowCustomFormAsync(Guid templateId, Guid? versionId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<CustomFormMessage>("GetStartFlowCustomForm", new { templateId, versionId }));
        }

        public async Task<CustomFormModel> GetFlowCustomFormAsync(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<CustomFormMessage>("GetFlowCustomForm", new { flowId }));
        }

        public async Task<CustomFormModel> GetFlowEditCustomFormAsync(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<CustomFormMessage>("GetFlowEditCustomForm", new { flowId }));
        }

        public async Task<CustomFormModel> GetTaskCustomFormAsync(Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<CustomFormMessage>("GetTaskResponseCustomForm", new { flowId, flowStepId }));
        }

        public async Task<CustomFormModel> GetGuestTaskCustomForm(string token)
        {
            return ToModel(await SessionManager.Connector.GetAsync<CustomFormMessage>("GetGuestTaskResponseCustomForm", new { token }));
        }

        public bool IsDisplayCustomFormMvc(Guid flowId)
        {
            return IsMvc(SessionManager.Connector.Get<CustomFormMessage>("GetFlowCustomForm", new { flowId }));
        }

        public bool IsEditCustomFormMvc(Guid flowId)
        {
            return IsMvc(SessionManager.Connector.Get<CustomFormMessage>("GetFlowEditCustomForm", new { flowId }));
        }

        public bool IsDisplayTaskCustomFormMvc(Guid flowId, Guid flowStepId)
        {
            return IsMvc(SessionManager.Connector.Get<CustomFormMessage>("GetTaskResponseCustomForm", new { flowId, flowStepId }));
        }

        /// <summary>
        /// The first form of the message; none means the site's default form.
        /// </summary>
        private static CustomFormModel ToModel(CustomFormMessage message)
        {
            // Only the first row counts. A null message yields a null count, which compares as
            // false, so there is no row and the model is null.
            var row = message?.CustomForm.Rows.Count > 0 ? (CustomFormMessage.CustomFormRow)message.CustomForm.Rows[0] : null;
            if (row == null)
                return null;
            // Designer forms have no view name. Other forms use their name as the view.
            return new CustomFormModel { Name = row.Name, ViewName = row.IsFromDesigner ? null : row.Name, IsFromDesigner = row.IsFromDesigner };
        }

        private static bool IsMvc(CustomFormMessage message)
        {
            var form = ToModel(message);
            // No form counts as MVC, as does any form not from the designer.
            return form == null || !form.IsFromDesigner;
        }

        #endregion

        #region Flows

        public async Task<FlowModel> GetNewFlowAsync(Guid templateId, Guid? versionId)
        {
            var message = await SessionManager.Connector.PutAsync<FlowMessage>("GetNewFlowRenderInfo",
                new NewFlowRequest { TemplateId = templateId, VersionId = versionId ?? Guid.Empty });
            return ToModel(message, new FlowModel());
        }

        public async Task<GuestFlowModel> GetNewGuestFlowAsync(Guid templateId, Guid? versionId)
        {
            var message = await SessionManager.Connector.PutAsync<FlowMessage>("GetNewGuestFlowRenderInfo",
                new NewFlowRequest { TemplateId = templateId, VersionId = versionId ?? Guid.Empty });
            // The tenant is resolved from the session and set on the guest model before it is
            // filled.
            return ToModel(message, new GuestFlowModel { TenantId = SessionManager.ResolveTenantId() });
        }

        public async Task<FlowModel> GetStartedFlowRenderInfo(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowMessage>("GetStartedFlowRenderInfo", new FlowRequest { FlowId = flowId }), new FlowModel());
        }

        public async Task<FlowModel> GetFlow(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowMessage>("GetFlowRenderInfo", new FlowRequest { FlowId = flowId }), new FlowModel());
        }

        public async Task<FlowModel> GetFlowInfoAsync(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowMessage>("GetFlowInfo", new FlowRequest { FlowId = flowId }), new FlowModel());
        }

        public async Task<FlowModel> GetFlowEditFormAsync(Guid flowId)
        {
            return ToModel(await SessionManager.Connector.PutAsync<FlowMessage>("GetEditFlowRenderInfo", new FlowRequest { FlowId = flowId }), new FlowModel());
        }

        public async Task<SimpleFlowModel> StartFlow(FlowModel flow)
        {
            return ToSimpleModel(await SessionManager.Connector.PostAsync<FlowResponse>("StartFlow", ToMessage(flow)), flow);
        }

        public async Task<SimpleFlowModel> StartFlowAsGuest(GuestFlowModel flow)
        {
            return ToSimpleModel(await SessionManager.Connector.PostAsync<FlowResponse>("StartFlowAsGuest", ToMessage(flow)), flow);
        }

        public async Task EditFlow(FlowModel flow)
        {
            await SessionManager.Connector.PostAsync("EditFlow", ToMessage(flow));
        }

        private static SimpleFlowModel ToSimpleModel(FlowResponse response, FlowModel flow)
        {
            // The version comes from the submitted model, not from the back end's response.
            return new SimpleFlowModel { FlowId = response.FlowId, FlowCorrelativeId = response.FlowCorrelativeId, VersionId = flow.VersionId };
        }

        #endregion

        #region Tasks

        public async Task<TaskModel> GetTaskRenderInfoAsync(Guid flowId, Guid taskId, Guid taskToId)
        {
            var message = await SessionManager.Connector.PutAsync<TaskMessage>("GetTaskRenderInfo", new TaskRequest(flowId, taskId, taskToId));
            var model = ToModel(message, new TaskModel());
            // A second call reads the action's responses, and each response string becomes both
            // the option's value and its text. The options from the first mapping are replaced.
            model.TaskResponse.Options = (await GetAction(flowId, taskId, Guid.Empty, taskToId)).Responses.Select(r => new System.Web.Mvc.SelectListItem { Value = r, Text = r }).ToList();
            return model;
        }

        public async Task<GuestTaskModel> GetGuestTaskRenderInfoAsync(string token)
        {
            var message = await SessionManager.Connector.PutAsync<TaskMessage>("GetGuestTaskRenderInfo", new GuestTokenRequest { Token = token });
            var model = ToModel(message, new GuestTaskModel { Token = token, TenantId = SessionManager.ResolveTenantId() });
            // The custom form is read by the token in a call of its own, after the render info.
            model.CustomForm = await GetGuestTaskCustomForm(token);
            return model;
        }

        public async Task<RespondedTaskModel> RespondTask(TaskModel task)
        {
            // A missing or empty response is rejected before any back-end call.
            if (string.IsNullOrEmpty(task.TaskResponse?.Value))
                throw new FunctionalException(Resources.InvalidTaskResponse);
            await SessionManager.Connector.PostAsync("Respond", ToMessage(task));
            // The result is built from the submitted task, not from a reply.
            return new RespondedTaskModel { FlowStepId = task.FlowStepId, FlowStepToId = task.FlowStepToId };
        }

        public async Task<RespondedTaskModel> RespondGuestTask(GuestTaskModel task)
        {
            await SessionManager.Connector.PostAsync("RespondAsGuest", ToMessage(task));
            return new RespondedTaskModel { FlowStepId = task.FlowStepId, FlowStepToId = task.FlowStepToId };
        }

        #endregion

        #region Messages and models

        private static T ToModel<T>(FlowMessage message, T model) where T : FlowModel
        {
            model.FlowId = message.FlowId;
            model.TemplateId = message.TemplateId;
            model.VersionId = message.VersionId;
            // FlowCorrelativeId must already exist on the model. The correlative number is stored
            // as its string.
            model.FlowCorrelativeId.Value = message.FlowCorrelativeId.ToString();
            model.FlowName = message.FlowName;
            model.FlowDescription = message.FlowDescription;
            model.TemplateName = message.TemplateName;
            model.TemplateVersionName = message.TemplateVersionName;
            // Data is replaced by the message's items, not merged with what the model held.
            model.Data = ToModels(message);
            return model;
        }

        private static T ToModel<T>(TaskMessage message, T model) where T : TaskModel
        {
            model.FlowId = message.FlowId;
            model.FlowStepId = message.FlowStepId;
            model.FlowStepToId = message.FlowStepToId;
            model.TemplateId = message.TemplateId;
            model.VersionId = message.VersionId;
            model.FlowCorrelativeId.Value = message.FlowCorrelativeId.ToString();
            model.FlowName = message.FlowName;
            model.FlowDescription = message.FlowDescription;
            model.TemplateName = message.TemplateName;
            model.TemplateVersionName = message.TemplateVersionName;
            model.TaskName = message.TaskName;
            model.TaskDescription = message.TaskDescription;
            // TaskSubject and TaskResponse must already exist on the model, since only their
            // values are set.
            model.TaskSubject.Value = message.TaskSubject;
            model.TaskResponse.Value = message.ResponseKey;
            model.FlowComment = message.FlowComment;
            model.Progress = message.Progress;
            model.Data = ToModels(message);
            return model;
        }

        private static System.Collections.Generic.List<DataItemModel> ToModels(InteractionMessage message)
        {
            // IsMultivalued stays at its default here, unlike the items GetFlowData builds.
            return message.Data.Select(d => new DataItemModel
            {
                DataId = d.DataId,
                Name = d.Name,
                Values = d.Values.Select(v => new DataInstanceValue { Value = v }).ToList()
            }).ToList();
        }

        private static void AddData(InteractionMessage message, FlowModel model)
        {
            // Null Data sends no items. Each item's values are copied in their order.
            foreach (var item in model.Data ?? new System.Collections.Generic.List<DataItemModel>())
            {
                var data = new DataMessageBase { DataId = item.DataId };
                data.Values.AddRange(item.Values.Select(v => v.Value));
                message.Data.Add(data);
            }
        }

        private static FlowMessage ToMessage(FlowModel flow)
        {
            var message = new FlowMessage
            {
                FlowId = flow.FlowId,
                TemplateId = flow.TemplateId,
                VersionId = flow.VersionId,
                FlowName = flow.FlowName,
                FlowDescription = flow.FlowDescription
            };
            AddData(message, flow);
            return message;
        }

        private static TaskMessage ToMessage(TaskModel task)
        {
            // This matches on the runtime type. A GuestTaskModel always goes as a GuestTaskMessage
            // with its token, e-mail and tenant, whichever method passed it.
            var message = task is GuestTaskModel guest
                ? new GuestTaskMessage { Token = guest.Token, Email = guest.Email, TenantId = guest.TenantId }
                : new TaskMessage();
            message.FlowId = task.FlowId;
            message.FlowStepId = task.FlowStepId;
            message.FlowStepToId = task.FlowStepToId;
            message.TemplateId = task.TemplateId;
            message.VersionId = task.VersionId;
            // A null TaskResponse sends a null response key.
            message.ResponseKey = task.TaskResponse?.Value;
            message.FlowComment = task.FlowComment;
            message.Progress = task.Progress;
            AddData(message, task);
            return message;
        }

        #endregion
    }
}
