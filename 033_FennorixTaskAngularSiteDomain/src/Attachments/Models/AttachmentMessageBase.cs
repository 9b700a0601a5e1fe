/*
 * Holds an attachment's id, name, size and raw content. The four-argument constructor fills every
 * property, while the two-argument one sets only id and name and leaves Size and Content null.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;
public class AttachmentMessageBase
{
    public Guid? AttachId { get; set; }
    public byte[]? Content { get; set; }
    public long? Size { get; set; }
    public string? Name { get; set; }

    public AttachmentMessageBase(Guid? attachId, long? size, string? name, byte[]? content)
    {
        AttachId = attachId;
        Content = content;
        Size = size;
        Name = name;
    }

    public AttachmentMessageBase(Guid? attachId, string? name)
    {
        AttachId = attachId;
        Name = name;
    }
}
