/*
 * Three flags: allow adding comments, show comment history, and require a comment.
 */
namespace Fennorix.BusinessLayer.Messages.Qform
{
    public class CommentScopeResponse
    {
        public bool AllowAddition { get; set; }

        public bool ViewCommentHistory { get; set; }

        public bool Required { get; set; }
    }
}
