/*
 * Extends the download request with a token, an email and an optional tenant id. Token and email
 * must be set in the object initializer.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;
public class DownloadFlowAttachmentAsGuestRequest : DownloadFlowAttachmentRequest
{
    public required string Token { get; set; }
    public required string Email { get; set; }
    public Guid? TenantId { get; set; }

    public DownloadFlowAttachmentAsGuestRequest() { }
}
