/*
 * Groups the required comment and attachment scopes, both set at creation.
 */
namespace Fennorix.Task.Angular.Site.Domain.Steps;
public class Scope
{
    public required CommentScope CommentScope { get; set; }
    public required AttachmentsScope AttachmentsScope { get; set; }
}
