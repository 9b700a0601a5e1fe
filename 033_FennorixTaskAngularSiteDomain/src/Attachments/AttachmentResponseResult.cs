/*
 * Result for one attachment: name, id and version may be null, while Size always has a value.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments;
public class AttachmentResponseResult
{
    public string? Name { get; set; }
    public Guid? AttachId { get; set; }
    public int? AttachVersion { get; set; }
    public long Size { get; set; }
}
