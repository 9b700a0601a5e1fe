using System.Collections.Generic;
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public partial class TemplateInteractionScopeModel
    {
        /// <summary>
        /// Every scope starts as an empty item or list, so a freshly built model can be read
        /// without null checks.
        /// </summary>
        public ScopeMessageAttachmentItem AttachmentScope { get; set; } = new ScopeMessageAttachmentItem();
        public List<ScopeMessageDataItem> DataScope { get; set; } = new List<ScopeMessageDataItem>();
        public List<ScopeMessageRoleItem> RolesScope { get; set; } = new List<ScopeMessageRoleItem>();
        public ScopeMessageCommentItem CommentsScope { get; set; } = new ScopeMessageCommentItem();
        public List<ScopeMessageOrderedGroup> OrderedGroups { get; set; } = new List<ScopeMessageOrderedGroup>();
    }
}
