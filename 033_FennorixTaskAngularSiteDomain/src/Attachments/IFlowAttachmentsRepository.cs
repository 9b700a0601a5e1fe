using Fennorix.Task.Angular.Site.Domain.Attachments.Models;

namespace Fennorix.Task.Angular.Site.Domain.Attachments;

/// <summary>
/// Each attachment is addressed by its flow, task and taskToId, plus its own id and version; all
/// five are needed to remove one.
/// </summary>
public interface IFlowAttachmentsRepository
{
    System.Threading.Tasks.Task<AttachmentResponseResult> UploadTempAttachmentAsync(TempAttachmentMessage attachmentMessage);

    System.Threading.Tasks.Task<AttachmentMessageBase> DownloadFlowAttachment(DownloadFlowAttachmentRequest input);

    System.Threading.Tasks.Task DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version);
}
