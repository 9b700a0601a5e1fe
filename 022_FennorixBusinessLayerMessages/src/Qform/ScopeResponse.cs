/*
 * Groups the comment and attachment scope settings into one response.
 */
namespace Fennorix.BusinessLayer.Messages.Qform
{
    public class ScopeResponse
    {
        public CommentScopeResponse CommentScope { get; set; }


        public AttachmentsScopeResponse AttachmentsScope { get; set; }
    }
}
