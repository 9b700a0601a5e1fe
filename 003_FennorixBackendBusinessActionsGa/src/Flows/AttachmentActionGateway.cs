using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interaction;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// Attachment Action gateway
    /// </summary>
    public class AttachmentActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to get actions info
        /// </summary>
        private AttachmentAction AttachmentAction
        {
            // Each access builds a new AttachmentAction bound to the current ActionId. Two calls
            // in one method would use two separate instances, so no state carries between them.
            get { return new AttachmentAction(ActionId); }
        }

        /// <summary>
        /// Gets the configuration of the Attachment properties
        /// </summary>
        /// <param name="req"></param>
        /// <returns>A list of custom property configurations</returns>
        public List<CustomPropertyMessage> GetAttachmentPropertiesConfiguration(VoidRequest req)
        {
            // The request carries no data. It passes straight through so the action receives the
            // same message type as every other call.
            return AttachmentAction.GetAttachmentPropertiesConfiguration(req);
        }

        /// <summary>
        /// Downloads an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AttachmentResponse DownloadAttachment(AttachmentRequest req)
        {
            // The download runs asynchronously, but this method blocks until it finishes so
            // callers stay synchronous. GetAwaiter().GetResult() rethrows the original exception
            // rather than wrapping it in an AggregateException.
            return AttachmentAction.DownloadAttachmentAsync(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Downloads a CheckOut Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AttachmentResponse DownloadCheckOutAttachment(AttachmentRequest req)
        {
            // Unlike DownloadAttachment, this call is synchronous in the action, so no blocking
            // wait is needed here.
            return AttachmentAction.DownloadCheckOutAttachment(req);
        }

        /// <summary>
        /// Uploads an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse UploadAttachment(AttachmentMessage req)
        {
            // Blocks on the asynchronous upload. Any failure surfaces as the original exception
            // thrown by the action.
            return AttachmentAction.UploadAttachmentAsync(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Uploads a new Attachment and a new version
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public Guid UploadNewAttachment(AttachmentMessage req)
        {
            // Only the AttachId of the upload result reaches the caller; every other field of the
            // result is discarded. If the result were null, reading AttachId would throw a
            // NullReferenceException here.
            return AttachmentAction.UploadNewAttachmentAsync(req).GetAwaiter().GetResult().AttachId;
        }

        /// <summary>
        /// Check Out an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AttachmentMessageBase CheckOutAttachment(AttachmentRequest req)
        {
            // Check-out, check-in and undo return the attachment state that the action produces,
            // so callers can see the new state without reading it again.
            return AttachmentAction.CheckOutAttachment(req);
        }

        /// <summary>
        /// Check In an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AttachmentMessageBase CheckInAttachment(AttachmentRequest req)
        {
            return AttachmentAction.CheckInAttachment(req);
        }

        /// <summary>
        /// Undo Check Out an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public AttachmentMessageBase UndoCheckOutAttachment(AttachmentRequest req)
        {
            return AttachmentAction.UndoCheckOutAttachment(req);
        }

        /// <summary>
        /// Delete an Attachment
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse DeleteAttachment(AttachmentRequest req)
        {
            // The request passes through unchanged; whether the attachment exists is checked by
            // the action, not here.
            return AttachmentAction.DeleteAttachment(req);
        }

        /// <summary>
        /// Updates an Attachment's Properties
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse SaveAttachmentProperties(AttachmentMessage req)
        {
            // Takes a full AttachmentMessage, not an AttachmentRequest, because the property
            // values travel in the message.
            return AttachmentAction.SaveAttachmentProperties(req);
        }
    }
}
