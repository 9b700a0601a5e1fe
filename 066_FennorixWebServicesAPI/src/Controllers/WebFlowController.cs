/*
 * Serves Web API endpoints for a single flow: reading its render data for viewing or editing,
 * saving edits, and managing files attached to the flow itself rather than to a step. Each action
 * builds a message from route values, the session user or the raw request body, passes it to a
 * FlowActions instance, and returns any result. Flow data moves between the API's
 * Messages.FlowMessage and the business-layer FlowMessage through
 * Messages.Transformer.TransformItem, which copies from its first argument into its second.
 */
using System;
using System.Net.Http;
using System.Web.Http;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Services.Mvc;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    /// <summary>
    /// Actions keep no state between requests; the session comes from the inherited SessionManager.
    /// </summary>
    public class WebFlowController : FennorixApiController
    {
        /// <summary>
        /// A fresh FlowActions bound to the current SessionManager is built on every read, so each
        /// use gets a new instance and none is kept between calls.
        /// </summary>
        protected FlowActions FlowActions => new FlowActions(SessionManager);

        [HttpGet]
        public Messages.FlowMessage GetFlowInfo(Guid flowId)
        {
            // The edit variant below calls GetEditFlowRenderInfo instead; the mapping step that
            // follows is the same.
            global::Fennorix.BusinessLayer.Messages.Flows.FlowMessage response = FlowActions.GetFlowRenderInfo(flowId);

            Messages.FlowMessage flow = new Messages.FlowMessage();

            // The business message is the source and the new API message is the target, which
            // keeps business-layer types out of the response.
            Messages.Transformer.TransformItem(response, flow);

            return flow;
        }

        [HttpGet]
        public Messages.FlowMessage GetEditFlowInfo(Guid flowId)
        {
            global::Fennorix.BusinessLayer.Messages.Flows.FlowMessage response = FlowActions.GetEditFlowRenderInfo(flowId);

            Messages.FlowMessage flow = new Messages.FlowMessage();

            Messages.Transformer.TransformItem(response, flow);

            return flow;
        }

        [HttpPut]
        public async Task EditFlow(Messages.FlowMessage request)
        {
            // Rejecting a missing body here stops a null from reaching the transformer or the
            // business layer.
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            FlowActions actions = new FlowActions(SessionManager);

            BusinessLayer.Messages.Flows.FlowMessage message = new global::Fennorix.BusinessLayer.Messages.Flows.FlowMessage();

            // The mapping runs the opposite way from the GET actions: API request in, business
            // message out.
            Messages.Transformer.TransformItem(request, message);

            await actions.EditFlow(message);
        }
        
        #region General Flow attachment functions

        [HttpGet]
        public async Task<byte[]> DownloadAttachment(Guid flowId, Guid attachId)
        {
            // The second argument is passed as 0 here and in the checked-out download below; only
            // the Content bytes go back to the caller.
            AttachmentContentModel attachment = await FlowActions.DownloadFlowAttachmentAsync(attachId, 0, flowId);

            return attachment.Content;
        }

        [HttpGet]
        public async Task<byte[]> DownloadCheckedOutAttachment(Guid flowId, Guid attachId)
        {
            AttachmentContentModel attachment = await FlowActions.DownloadCheckOutFlowAttachmentAsync(attachId, 0, flowId);

            return attachment.Content;
        }

        [HttpPut]
        public async Task UploadCheckedOutAttachment(Guid flowId, Guid attachId)
        {
            // The file arrives as the raw request body, not as a bound parameter, so the whole
            // body is read as bytes.
            byte[] content = await Request.Content.ReadAsByteArrayAsync();

            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // The session manager is resolved through SessionManagerHelper rather than the
            // inherited property, and its user id is stamped as ModifiedBy.
            var sessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerHelper.GetSessionManager<Web.Mvc.SessionManagement.FennorixSessionManager>();

            AttachmentMessage taskMessage = new AttachmentMessage
            {
                FlowId = flowId,
                AttachId = attachId,
                Content = content,
                ModifiedBy = sessionManager.SessionInformation.UserId
            };

            await FlowActions.UploadFlowAttachmentAsync(taskMessage);
        }

        [HttpPost]
        public async Task<Guid> UploadNewAttachment(Guid flowId, string name)
        {
            byte[] content = await Request.Content.ReadAsByteArrayAsync();

            if (content == null)
                throw new ArgumentNullException(nameof(content));

            var sessionManager = Qframework.Web.Mvc.SessionManagement.SessionManagerHelper.GetSessionManager<Web.Mvc.SessionManagement.FennorixSessionManager>();

            // A new attachment starts at AttachVersion 1 and records the current user as
            // CreatedBy; the flow action returns the id it assigns.
            AttachmentMessage taskMessage = new AttachmentMessage
            {
                FlowId = flowId,
                Name = name,
                AttachVersion = 1,
                Content = content,
                CreatedBy = sessionManager.SessionInformation.UserId
            };

            UploadAttachmentResponse response = await FlowActions.UploadNewFlowAttachmentAsync(taskMessage);

            return response.AttachId;
        }

        [HttpPost]
        public async Task CheckOutAttachment(Guid flowId, Guid attachId)
        {
            // Check-out, check-in, undo and delete each send only the flow and attachment ids; any
            // state check is left to the matching FlowActions method.
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                AttachId = attachId
            };

            await FlowActions.CheckOutFlowAttachmentAsync(request);
        }

        [HttpPost]
        public async Task CheckInAttachment(Guid flowId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                AttachId = attachId
            };

            await FlowActions.CheckInFlowAttachmentAsync(request);
        }

        [HttpPost]
        public async Task UndoCheckOutAttachment(Guid flowId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                AttachId = attachId
            };

            await FlowActions.UndoCheckOutFlowAttachmentAsync(request);
        }

        [HttpDelete]
        public async Task DeleteAttachment(Guid flowId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                AttachId = attachId
            };

            await FlowActions.DeleteFlowAttachmentAsync(request);
        }

        #endregion
    }
}
