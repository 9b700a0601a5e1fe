using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// The scope of a form or bot in the working copy: its attachments, data, roles, comments and ordered groups.
    /// </summary>
    public partial class TemplateInteractionScopeModel
    {
        public ScopeMessage.ScopeMessageAttachmentItem AttachmentScope { get; set; } = new ScopeMessage.ScopeMessageAttachmentItem();

        public List<ScopeMessage.ScopeMessageDataItem> DataScope { get; set; } = new List<ScopeMessage.ScopeMessageDataItem>();

        public List<ScopeMessage.ScopeMessageRoleItem> RolesScope { get; set; } = new List<ScopeMessage.ScopeMessageRoleItem>();

        public ScopeMessage.ScopeMessageCommentItem CommentsScope { get; set; } = new ScopeMessage.ScopeMessageCommentItem();

        public List<ScopeMessage.ScopeMessageOrderedGroup> OrderedGroups { get; set; } = new List<ScopeMessage.ScopeMessageOrderedGroup>();
    }
}
