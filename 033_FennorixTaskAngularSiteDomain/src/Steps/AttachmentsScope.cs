/*
 * Holds a single int limit, MaxAttachmentSize, which is zero unless set.
 */
namespace Fennorix.Task.Angular.Site.Domain.Steps;
public class AttachmentsScope
{
    public int MaxAttachmentSize { get; set; }
}
