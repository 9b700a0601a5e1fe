/*
 * Wraps the session connector for flow work: reading and editing flow render data, creating and
 * starting flows from a template, managing flow and task attachments, and answering tasks. Every
 * method builds or passes a request and forwards it under a named operation, and none keeps state
 * of its own. Starting a flow takes two steps: the private GetNewFlow fetches a new flow message
 * for the template, then the caller's title and description are written onto it before
 * StartFlowByMessage receives it. Answering a task works the same way: the task is fetched, its
 * response is filled in, and it then passes through Respond's check.
 */
using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.Properties;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.Exceptions;

namespace Fennorix.Web.Services.Mvc
{
    public class FlowActions : Web.Mvc.FlowActions
    {
        public FlowActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public FlowMessage GetFlowRenderInfo(Guid flowId)
        {
            // The flow id travels as an anonymous-object parameter on a Get, unlike the
            // Put-with-body calls further down.
            return SessionManager.Connector.Get<FlowMessage>("GetFlowRenderInfo", new { flowId });
        }

        public FlowMessage GetEditFlowRenderInfo(Guid flowId)
        {
            return SessionManager.Connector.Get<FlowMessage>("GetEditFlowRenderInfo", new { flowId });
        }

        public async Task EditFlow(FlowMessage flow)
        {
            await SessionManager.Connector.PostAsync("EditFlow", flow);
        }

		public async Task UploadFlowAttachmentAsync(AttachmentMessage req)
		{
			await SessionManager.Connector.PostAsync("UploadFlowAttachment", req);
		}

        #region Start Flow
        /// <summary>
        /// Identifies the template by its Guid, with the second NewFlowRequest argument passed as
        /// Guid.Empty.
        /// </summary>
        public async Task<FlowResponse> StartFlowNow(Guid templateId, string title, string description)
        {
            NewFlowRequest req = new NewFlowRequest(templateId, Guid.Empty);
            return await StartFlowNow(title, description, req);
        }

        /// <summary>
        /// Follows the same path as the Guid overload but identifies the template by its long
        /// correlative id.
        /// </summary>
        public async Task<FlowResponse> StartFlowNow(long templateCorrelativeId, string title, string description)
        {
            NewFlowRequest req = new NewFlowRequest(templateCorrelativeId);
            return await StartFlowNow(title, description, req);
        }

        private async Task<FlowResponse> StartFlowNow(string title, string description, NewFlowRequest req)
        {
            // The message only exists after this call, so the title and description below must be
            // set afterwards to end up in what StartFlowByMessage receives.
            FlowMessage frm = GetNewFlow(req);
            frm.FlowName = title;
            frm.FlowDescription = description;

            return await StartFlowByMessage(frm);
        }

        public FlowMessage GetNewFlow(Guid templateId)
        {
            NewFlowRequest req = new NewFlowRequest(templateId, Guid.Empty);

            return GetNewFlow(req);
        }

        public FlowMessage GetNewFlow(long templateCorrelativeId)
        {
            NewFlowRequest req = new NewFlowRequest(templateCorrelativeId);

            return GetNewFlow(req);
        }

        /// <summary>
        /// Both public GetNewFlow overloads and StartFlowNow go through here, so every path to a
        /// new flow message issues one "GetNewFlow" Put.
        /// </summary>
        private FlowMessage GetNewFlow(NewFlowRequest req)
        {
            return SessionManager.Connector.Put<FlowMessage>("GetNewFlow", req);
        }
        #endregion

        #region Flow attachments
        public async Task<AttachmentMessageBase> CheckOutFlowAttachmentAsync(AttachmentRequest req)
        {
            return await SessionManager.Connector.PutAsync<AttachmentMessageBase>("CheckOutFlowAttachment", req);
        }

        public async Task<AttachmentMessageBase> CheckInFlowAttachmentAsync(AttachmentRequest req)
        {
            return await SessionManager.Connector.PutAsync<AttachmentMessageBase>("CheckInFlowAttachment", req);
        }

        public async Task<AttachmentMessageBase> UndoCheckOutFlowAttachmentAsync(AttachmentRequest req)
        {
            return await SessionManager.Connector.PutAsync<AttachmentMessageBase>("UndoCheckOutFlowAttachment", req);
        }
        #endregion

        #region Tasks
        public void Respond(TaskMessage task)
        {
            // Rejects a null or empty response key with a FunctionalException before any request
            // is sent. A null task throws a NullReferenceException here instead.
            if (string.IsNullOrEmpty(task.ResponseKey))
            {
                throw new FunctionalException(Resources.InvalidTaskResponse);
            }
            SessionManager.Connector.Post("Respond", task);
        }

        /// <summary>
        /// stepId and toId are passed to GetTask as its taskId and taskToId. progress is a byte, so
        /// it ranges from 0 to 255 and defaults to 0.
        /// </summary>
        public void RespondTaskNowWithProgress(Guid flowId, Guid stepId, Guid toId, string responseKey,
                                               byte progress = 0)
        {
            TaskMessage msg = GetTask(flowId, stepId, toId);
            msg.ResponseKey = responseKey;
            msg.Progress = progress;
            // The key is only checked inside Respond, so an empty responseKey still costs the
            // GetTask round trip before the FunctionalException is thrown.
            Respond(msg);
        }

        public async Task DeleteFlowAttachmentAsync(AttachmentRequest req)
        {
            await SessionManager.Connector.PutAsync("DeleteFlowAttachment", req);
        }

        public void FinalizeWaitingSteps(FlowStepOperationRequest req)
        {
            SessionManager.Connector.Put("FinalizeWaitingSteps", req);
        }

        public System.Collections.Generic.List<FlowStepMessage> GetFlowWaitingSteps(Guid flowId)
        {
            return SessionManager.Connector.Get<System.Collections.Generic.List<FlowStepMessage>>("GetFlowWaitingSteps", new { flowId });
        }

        public TaskMessage GetTask(Guid flowId, Guid taskId, Guid taskToId)
        {
            // This call is synchronous, unlike the attachment calls. The three ids are bundled
            // into one TaskRequest body.
            TaskRequest req = new TaskRequest(flowId, taskId, taskToId);
            return SessionManager.Connector.Put<TaskMessage>("GetTask", req);
        }

		public async Task UploadTaskAttachmentAsync(AttachmentMessage req)
		{
			await SessionManager.Connector.PostAsync("UploadTaskAttachment", req);
		}

        public async Task<Guid> UploadNewTaskAttachmentAsync(AttachmentMessage req)
        {
            // Unlike UploadTaskAttachmentAsync, this awaits a Guid from the connector and returns
            // it to the caller.
            return await SessionManager.Connector.PostAsync<Guid>("UploadNewTaskAttachment", req);
        }

        public async Task CheckOutTaskAttachmentAsync(AttachmentRequest req)
        {
            await SessionManager.Connector.PutAsync("CheckOutTaskAttachment", req);
        }

        public async Task CheckInTaskAttachmentAsync(AttachmentRequest req)
        {
            await SessionManager.Connector.PutAsync("CheckInTaskAttachment", req);
        }

        public async Task UndoCheckOutTaskAttachmentAsync(AttachmentRequest req)
        {
            await SessionManager.Connector.PutAsync("UndoCheckOutTaskAttachment", req);
        }

        public async Task DeleteTaskAttachmentAsync(AttachmentRequest req)
        {
            await SessionManager.Connector.PutAsync("DeleteTaskAttachment", req);
        }
		#endregion
    }
}
