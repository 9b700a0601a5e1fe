using Fennorix.Task.Angular.Site.Domain.Attachments.Models;
using Microsoft.AspNetCore.Http;

namespace Fennorix.Task.Angular.Site.Domain.Attachments;

/// <summary>
/// Reads an uploaded file whole and hands it to the repository as a temporary attachment of the
/// template version; a guest's download request reaches the repository as the guest type it is.
/// </summary>
public class FlowAttachmentManager(IFlowAttachmentsRepository flowAttachmentsRepository) : FennorixTaskAngularSiteDomainServiceBase, IFlowAttachmentManager
{
    public async System.Threading.Tasks.Task<AttachmentResponseResult> UploadTempAttachment(IFormFile file, string inputValue, Guid templateVersionId)
    {
        using var content = new MemoryStream();
        await file.CopyToAsync(content);

        var message = new TempAttachmentMessage(null, file.Length, file.FileName, content.ToArray())
        {
            TemplateId = templateVersionId
        };
        return await flowAttachmentsRepository.UploadTempAttachmentAsync(message);
    }

    public System.Threading.Tasks.Task<AttachmentMessageBase> DownloadFlowAttachment(DownloadFlowAttachmentRequest input)
        => flowAttachmentsRepository.DownloadFlowAttachment(input);

    public System.Threading.Tasks.Task DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version)
        => flowAttachmentsRepository.DeleteAttachment(flowId, taskId, taskToId, attachId, version);
}
