using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// What a form or bot may see and change of a flow: its attachments, data, roles, comments and ordered groups,
    /// edited through its subcomponents, which follow the property's scope.
    /// </summary>
    public class ItemsScopeModel : PropertyModel
    {
        public ScopeMessage.ScopeMessageAttachmentItem AttachmentScope { get; set; }

        public List<ScopeMessage.ScopeMessageDataItem> DataScope { get; set; }

        public List<ScopeMessage.ScopeMessageRoleItem> RolesScope { get; set; }

        public ScopeMessage.ScopeMessageCommentItem CommentsScope { get; set; }

        public List<ScopeMessage.ScopeMessageOrderedGroup> OrderedGroups { get; set; }

        public bool ShowManualSteps { get; set; }

        public bool AllowRequired { get; set; }

        public ExtendedItemScope ExtendedScope { get; set; }

        public Guid ContainerFlowId { get; set; }

        public bool ShowDataScope { get; set; }

        public bool ShowCommentsScope { get; set; }

        public bool ReadOnly { get; private set; }

        public List<PropertyModel> SubcomponentModels { get; set; } = new List<PropertyModel>();

        /// <summary>
        /// Nothing of the scope may be changed: the subcomponents are lowered to VersionLevel as the property is.
        /// </summary>
        public void SetReadOnlyMode()
        {
            ReadOnly = true;
            foreach (var subcomponent in SubcomponentModels)
            {
                if (subcomponent.Scope > ItemScope.VersionLevel)
                    subcomponent.Scope = ItemScope.VersionLevel;
            }
        }
    }
}
