using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The attachments of flows and tasks, and the files of their document data.
    /// </summary>
    public partial class FlowActions
    {
        public Task AddFlowAttachment(Guid flowId, AttachmentViewModel attachment, byte[] content)
        {
            // Adding and updating a flow attachment send the same operation and message; the step
            // ids are empty for a flow-level file.
            return SessionManager.Connector.PostAsync("UploadFlowAttachment", ToMessage(attachment, content, flowId, Guid.Empty, Guid.Empty));
        }

        public Task UpdateFlowAttachment(Guid flowId, AttachmentViewModel attachment, byte[] content)
        {
            return SessionManager.Connector.PostAsync("UploadFlowAttachment", ToMessage(attachment, content, flowId, Guid.Empty, Guid.Empty));
        }

        public Task AddTaskAttachment(Guid flowId, Guid stepId, Guid stepToId, AttachmentViewModel attachment, byte[] content)
        {
            // The operation answers with a Guid, but callers get a plain Task.
            return SessionManager.Connector.PostAsync<Guid>("UploadNewTaskAttachment", ToMessage(attachment, content, flowId, stepId, stepToId));
        }

        public Task AddAttachment(AttachmentViewModel attachment, byte[] content, Guid flowId, Guid stepId, Guid stepToId)
        {
            // Same as AddTaskAttachment, with the arguments in a different order.
            return AddTaskAttachment(flowId, stepId, stepToId, attachment, content);
        }

        public Task UpdateTaskAttachment(Guid flowId, Guid stepId, Guid stepToId, AttachmentViewModel attachment, byte[] content)
        {
            // Updating uses UploadTaskAttachment, while adding uses UploadNewTaskAttachment.
            return SessionManager.Connector.PostAsync("UploadTaskAttachment", ToMessage(attachment, content, flowId, stepId, stepToId));
        }

        public Task UploadTempAttachment(Guid templateId, Guid versionId, AttachmentViewModel attachment, byte[] content)
        {
            // Carries the template id rather than flow or step ids.
            return SessionManager.Connector.PostAsync("UploadTempAttachment",
                new TempAttachmentMessage { TemplateId = templateId, AttachId = attachment.Id, Name = attachment.Name, AttachVersion = attachment.Version, Content = content });
        }

        public Task DeleteFlowAttachment(Guid flowId, Guid attachmentId, int version)
        {
            // A flow deletion is never a guest request, and the step ids stay unset.
            return SessionManager.Connector.PutAsync("DeleteFlowAttachment", new AttachmentRequest { FlowId = flowId, AttachId = attachmentId, AttachVersion = version });
        }

        public Task DeleteTaskAttachment(Guid flowId, Guid stepId, Guid stepToId, Guid attachmentId, int version, string email, string token)
        {
            // A non-empty token makes this a guest request that carries the e-mail, the token and
            // the tenant.
            return SessionManager.Connector.PutAsync("DeleteTaskAttachment", Request(attachmentId, version, flowId, stepId, stepToId, email, token));
        }

        public Task<AttachmentContentModel> DownloadAttachmentAsync(Guid attachmentId, int version, Guid flowId)
        {
            // Flow-level downloads pass empty step ids and no token, so they are never guest
            // requests.
            return Download("DownloadAttachment", Request(attachmentId, version, flowId, Guid.Empty, Guid.Empty, null, null));
        }

        public Task<AttachmentContentModel> DownloadCheckOutAttachmentAsync(Guid attachmentId, int version, Guid flowId)
        {
            return Download("DownloadCheckOutAttachment", Request(attachmentId, version, flowId, Guid.Empty, Guid.Empty, null, null));
        }

        public Task<AttachmentContentModel> DownloadFlowAttachmentAsync(Guid attachmentId, int version, Guid flowId)
        {
            return Download("DownloadFlowAttachment", Request(attachmentId, version, flowId, Guid.Empty, Guid.Empty, null, null));
        }

        public Task<AttachmentContentModel> DownloadCheckOutFlowAttachmentAsync(Guid attachmentId, int version, Guid flowId)
        {
            return Download("DownloadCheckOutFlowAttachment", Request(attachmentId, version, flowId, Guid.Empty, Guid.Empty, null, null));
        }

        public Task<AttachmentContentModel> DownloadTaskAttachmentAsync(Guid attachmentId, int version, Guid flowId, Guid stepId, Guid stepToId, string email, string token)
        {
            return Download("DownloadTaskAttachment", Request(attachmentId, version, flowId, stepId, stepToId, email, token));
        }

        public Task<AttachmentContentModel> DownloadCheckOutTaskAttachmentAsync(Guid attachmentId, int version, Guid flowId, Guid stepId, Guid stepToId, string email, string token)
        {
            return Download("DownloadCheckOutTaskAttachment", Request(attachmentId, version, flowId, stepId, stepToId, email, token));
        }

        public Task<AttachmentContentModel> OpenTaskDocumentData(Guid flowId, Guid dataId, int instance, Guid stepId, Guid stepToId)
        {
            // Document data is addressed by data id and instance, not by attachment id.
            return Download("OpenTaskDocumentData", new TaskDocumentDataRequest { FlowId = flowId, DataId = dataId, Instance = instance, FlowStepId = stepId, FlowStepToId = stepToId });
        }

        public Task<AttachmentContentModel> OpenStartEventDocumentData(Guid flowId, Guid dataId, int instance)
        {
            return Download("OpenStartEventDocumentData", new DocumentDataRequest { FlowId = flowId, DataId = dataId, Instance = instance });
        }

        public Task<AttachmentContentModel> OpenGuestTaskDocumentData(Guid flowId, Guid dataId, int instance, Guid stepId, Guid stepToId, string email, string token)
        {
            // The tenant comes from the session's resolution, not from the caller.
            return Download("OpenGuestTaskDocumentData", new GuestDocumentDataRequest
            {
                FlowId = flowId, DataId = dataId, Instance = instance, FlowStepId = stepId, FlowStepToId = stepToId, Email = email, Token = token,
                TenantId = SessionManager.ResolveTenantId()
            });
        }

        private async Task<AttachmentContentModel> Download(string operation, object request)
        {
            // Only the name and content are kept from the response.
            var file = await SessionManager.Connector.PutAsync<AttachmentResponse>(operation, request);
            return new AttachmentContentModel { Name = file.Name, Content = file.Content };
        }

        /// <summary>
        /// A guest's request carries the guest's e-mail, token and tenant.
        /// </summary>
        private AttachmentRequest Request(Guid attachmentId, int version, Guid flowId, Guid stepId, Guid stepToId, string email, string token)
        {
            // The token alone decides: an e-mail with no token still gives a plain request. The
            // shared fields are set afterwards for both kinds.
            var request = string.IsNullOrEmpty(token) ? new AttachmentRequest()
                : new GuestAttachmentRequest { Email = email, Token = token, TenantId = SessionManager.ResolveTenantId() };
            request.AttachId = attachmentId;
            request.AttachVersion = version;
            request.FlowId = flowId;
            request.FlowStepId = stepId;
            request.FlowStepToId = stepToId;
            return request;
        }

        private AttachmentMessage ToMessage(AttachmentViewModel attachment, byte[] content, Guid flowId, Guid stepId, Guid stepToId)
        {
            var guest = attachment as GuestAttachmentViewModel;
            // Guest status comes from the view model's type, not from a token as in Request.
            var message = guest == null ? new AttachmentMessage() : new GuestAttachmentMessage { Email = guest.Email, Token = guest.Token, TenantId = guest.TenantId };
            message.FlowId = flowId;
            message.FlowStepId = stepId;
            message.FlowStepToId = stepToId;
            message.AttachId = attachment.Id;
            message.Name = attachment.Name;
            message.AttachVersion = attachment.Version;
            message.Content = content;
            return message;
        }
    }
}
