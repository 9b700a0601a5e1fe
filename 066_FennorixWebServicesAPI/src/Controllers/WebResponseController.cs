/*
 * Serves Web API endpoints for one task, identified by flow, step and recipient ids: reading the
 * task, responding to it, and managing files attached to it. Task data crosses between
 * business-layer and export TaskMessage types through the FlowExportHelper.TransformItem
 * overloads, one for each direction. The attachment actions mirror the flow-level ones but add
 * FlowStepId and FlowStepToId. Check-out, upload, check-in, undo and delete only pass identifiers
 * and content to FlowActions.
 */
using System;
using System.Threading.Tasks;
using System.Web.Http;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Services.Mvc;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Fennorix.Export;
using Fennorix.Web.Mvc.SessionManagement;
using Fennorix.Export.Messages.Flows;
using AttachmentMessage = Fennorix.BusinessLayer.Messages.Flows.AttachmentMessage;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebResponseController : FennorixApiController
    {
        /// <summary>
        /// A new FlowActions is built over the current SessionManager on every read.
        /// </summary>
        protected FlowActions FlowActions => new FlowActions(SessionManager);

        #region General tasks

        [HttpGet]
        public global::Fennorix.Export.Messages.Flows.TaskMessage GetTask(Guid flowId, Guid stepId, Guid toId)
        {
            // The task is fetched synchronously and converted into the export TaskMessage the API
            // returns.
            BusinessLayer.Messages.Flows.TaskMessage task = FlowActions.GetTask(flowId, stepId, toId);
            Export.Messages.Flows.TaskMessage taskMessage = FlowExportHelper.TransformItem(task);

            return taskMessage;

        }

        [HttpPost]
        public void RespondTask(global::Fennorix.Export.Messages.Flows.TaskMessage request)
        {
            if (request == null)
                throw new ArgumentNullException(nameof(request));

            // The other overload of TransformItem turns the export message back into the business
            // TaskMessage that Respond expects.
            BusinessLayer.Messages.Flows.TaskMessage taskMessage = FlowExportHelper.TransformItem(request);

            FlowActions.Respond(taskMessage);
        }

        [HttpPut]
        public void RespondTaskNow(Guid flowId, Guid stepId, Guid toId, string responseKey)
        {
            // Responding without progress uses the same call as the next action, with progress
            // fixed at 0.
            FlowActions.RespondTaskNowWithProgress(flowId, stepId, toId, responseKey, 0);
        }

        [HttpPut]
        public void RespondTaskNowWithProgress(Guid flowId, Guid stepId, Guid toId, string responseKey, byte progress)
        {
            // The byte type limits progress to 0 through 255; no further range check happens here.
            FlowActions.RespondTaskNowWithProgress(flowId, stepId, toId, responseKey, progress);
        }

        #endregion

        #region Task attachments

        [HttpGet]
        public async Task<byte[]> DownloadAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            // The second argument is passed as 0, and only the Content bytes are returned.
            Web.Mvc.Models.AttachmentContentModel attachment = await FlowActions.DownloadTaskAttachmentAsync(attachId, 0, flowId, stepId, toId);

            return attachment.Content;
        }

        [HttpGet]
        public async Task<byte[]> DownloadCheckedOutAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            Web.Mvc.Models.AttachmentContentModel attachment = await FlowActions.DownloadCheckOutTaskAttachmentAsync(attachId, 0, flowId, stepId, toId);

            return attachment.Content;
        }

        /// <summary>
        /// Unlike the flow-level upload, the file arrives as a bound byte[] parameter rather than
        /// being read from the request body.
        /// </summary>
        [HttpPost]
        public async Task UploadCheckedOutAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId, byte[] content)
        {
            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // The inherited SessionManager supplies the user recorded as ModifiedBy.
            AttachmentMessage taskMessage = new AttachmentMessage
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                AttachId = attachId,
                Content = content,
                ModifiedBy = SessionManager.SessionInformation.UserId
            };

            await FlowActions.UploadTaskAttachmentAsync(taskMessage);
        }

        [HttpPost]
        public async Task<Guid> UploadNewAttachment(Guid flowId, Guid stepId, Guid toId, string name, byte[] content)
        {
            if (content == null)
                throw new ArgumentNullException(nameof(content));

            // A new task attachment starts at AttachVersion 1 and records the session user as
            // CreatedBy.
            AttachmentMessage taskMessage = new AttachmentMessage
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                Name = name,
                AttachVersion = 1,
                Content = content,
                CreatedBy = SessionManager.SessionInformation.UserId
            };

            // The flow action returns the new attachment id directly, with no response wrapper.
            Guid attachId = await FlowActions.UploadNewTaskAttachmentAsync(taskMessage);

            return attachId;
        }

        [HttpPut]
        public async Task CheckOutAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            // Each attachment state change sends all four ids, so the attachment is located within
            // one recipient's step of the flow.
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                AttachId = attachId
            };

            await FlowActions.CheckOutTaskAttachmentAsync(request);
        }

        [HttpPut]
        public async Task CheckInAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                AttachId = attachId
            };

            await FlowActions.CheckInTaskAttachmentAsync(request);
        }

        [HttpPut]
        public async Task UndoCheckOutAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                AttachId = attachId
            };

            await FlowActions.UndoCheckOutTaskAttachmentAsync(request);
        }

        [HttpDelete]
        public async Task DeleteAttachment(Guid flowId, Guid stepId, Guid toId, Guid attachId)
        {
            AttachmentRequest request = new AttachmentRequest
            {
                FlowId = flowId,
                FlowStepId = stepId,
                FlowStepToId = toId,
                AttachId = attachId
            };

            await FlowActions.DeleteTaskAttachmentAsync(request);
        }

        #endregion
    }
}
