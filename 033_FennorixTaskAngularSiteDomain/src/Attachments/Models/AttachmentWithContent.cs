/*
 * Pairs an attachment name with its content bytes, both required at creation.
 */
namespace Fennorix.Task.Angular.Site.Domain.Attachments.Models;
public class AttachmentWithContent
{
    public required string Name { get; set; }
    public required byte[] Content { get; set; }
}
