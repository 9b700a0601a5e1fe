/*
 * Three independent flags: whether comments may be added, whether they are shown, and whether one
 * is required.
 */
namespace Fennorix.BusinessLayer.Messages.Forms.Dtos.Shared
{
    public class CommentLogScopeDto
    {
        public bool AddAllowed { get; set; }

        public bool Visible { get; set; }

        public bool Required { get; set; }
    }
}
