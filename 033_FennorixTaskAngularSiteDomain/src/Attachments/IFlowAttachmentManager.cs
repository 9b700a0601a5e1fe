using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Microsoft.AspNetCore.Http;

namespace Fennorix.Task.Angular.Site.Domain.Attachments;

/// <summary>
/// Attachment operations of the task site: temporary upload against a template version, download
/// and delete.
/// </summary>
public interface IFlowAttachmentManager
{
    System.Threading.Tasks.Task<AttachmentResponseResult> UploadTempAttachment(IFormFile file, string inputValue, Guid templateVersionId);

    System.Threading.Tasks.Task<AttachmentMessageBase> DownloadFlowAttachment(DownloadFlowAttachmentRequest input);

    System.Threading.Tasks.Task DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version);
}
