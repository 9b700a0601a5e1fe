namespace Fennorix.Task.Angular.Site.ApplicationContracts.Attachments.Dtos;

/// <summary>
/// Represents the base data transfer object for attachment data.
/// </summary>
public class AttachmentDataBaseDto
{
    /// <summary>
    /// Gets or sets the name of the attachment.
    /// </summary>
    public string? Name { get; set; }

    /// <summary>
    /// Gets or sets the ID of the attachment.
    /// </summary>
    public Guid? AttachId { get; set; }

    /// <summary>
    /// Gets or sets the version of the attachment.
    /// </summary>
    public int? AttachVersion { get; set; }

    /// <summary>
    /// Gets or sets the size of the attachment.
    /// </summary>
    public long Size { get; set; }
}
