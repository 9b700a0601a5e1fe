using Microsoft.AspNetCore.Http;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;
using Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Output;
using Fennorix.Task.Angular.Site.ApplicationContracts.Shared;

namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments;

/// <summary>
/// Represents the application service for flow attachments.
/// </summary>
public interface IFlowAttachmentsAppService
{
    /// <summary>
    /// Uploads a temporary attachment.
    /// </summary>
    /// <param name="file">The file to be uploaded.</param>
    /// <param name="inputValue">The input value of the attachment.</param>
    /// <param name="templateVersionId">The version of the flow template.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the attachment data output object.</returns>
    Task<EntityActionResultDto<AttachmentDataOutputDto>> UploadTempAttachment(IFormFile file, string inputValue, Guid templateVersionId);
    /// <summary>
    /// Uploads a temporary attachment as a guest.
    /// </summary>
    /// <param name="file">The file to be uploaded.</param>
    /// <param name="inputValue">The input value for the attachment.</param>
    /// <param name="templateVersionId">The version ID of the flow template.</param>
    /// <returns>A task that represents the asynchronous operation. The task result contains the uploaded attachment data output.</returns>
    Task<EntityActionResultDto<AttachmentDataOutputDto>> UploadTempAttachmentAsGuest(IFormFile file, string inputValue, Guid templateVersionId);
    /// <summary>
    /// Downloads a flow attachment.
    /// </summary>
    /// <param name="input">The input parameters for downloading the flow attachment.</param>
    /// <returns>An asynchronous task that returns the downloaded attachment output.</returns>
    Task<AttachmentOutputDto> DownloadFlowAttachment(DownloadFlowAttachmentInputDto input);
    /// <summary>
    /// Downloads a flow attachment as a guest.
    /// </summary>
    /// <param name="input">The input parameters for downloading the attachment.</param>
    /// <returns>An asynchronous task that returns the downloaded attachment.</returns>
    Task<AttachmentOutputDto> DownloadFlowAttachmentAsGuest(DownloadFlowAttachmentAsGuestInputDto input);
    /// <summary>
    /// Deletes an attachment from a flow task.
    /// </summary>
    /// <param name="flowId">The ID of the flow.</param>
    /// <param name="taskId">The ID of the task.</param>
    /// <param name="taskToId">The ID of the assignee of the task, this the id of the specific delegation of the task.</param>
    /// <param name="attachId">The ID of the attachment.</param>
    /// <param name="version">The version of the attachment.</param>
    /// <returns>A task that represents the asynchronous operation.</returns>
    Task<ActionResultDto> DeleteAttachment(Guid flowId, Guid taskId, Guid taskToId, Guid attachId, int version);
}
