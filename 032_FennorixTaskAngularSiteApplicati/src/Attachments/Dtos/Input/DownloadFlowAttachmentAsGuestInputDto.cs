namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos.Input;

/// <summary>
/// Represents the input data transfer object for downloading a flow attachment as a guest.
/// </summary>
public class DownloadFlowAttachmentAsGuestInputDto : DownloadFlowAttachmentInputDto
{
    /// <summary>
    /// Gets or sets the token value.
    /// </summary>
    public required string Token { get; set; }

    /// <summary>
    /// Gets or sets the email address.
    /// </summary>
    public required string Email { get; set; }

    /// <summary>
    /// Gets or sets the tenant ID.
    /// </summary>
    public required Guid TenantId { get; set; }
}
