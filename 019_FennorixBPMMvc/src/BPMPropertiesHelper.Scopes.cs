using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.Common;

namespace Fennorix.BPM.Mvc
{
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// The scope of a form or bot over the items of the flow <paramref name="containerFlowId"/>.
        /// </summary>
        public static ItemsScopeModel CreateItemsScopeProperty(string name, string propertyName, string groupName, int position, ItemScope scope,
            ScopeMessage.ScopeMessageAttachmentItem attachmentScope, List<ScopeMessage.ScopeMessageDataItem> dataScope, List<ScopeMessage.ScopeMessageRoleItem> rolesScope,
            ScopeMessage.ScopeMessageCommentItem commentsScope, List<ScopeMessage.ScopeMessageOrderedGroup> orderedGroups = null, bool showManualSteps = true,
            bool allowRequired = true, ExtendedItemScope extendedScope = ExtendedItemScope.None, Guid containerFlowId = default(Guid), bool showDataScope = true,
            bool showCommentsScope = true)
        {
            return new ItemsScopeModel
            {
                Name = name, Label = propertyName, GroupName = groupName, TabOrder = position, Scope = scope, ControlType = ControlType.List, RenderLabel = !string.IsNullOrEmpty(propertyName),
                AttachmentScope = attachmentScope, DataScope = dataScope, RolesScope = rolesScope, CommentsScope = commentsScope,
                OrderedGroups = orderedGroups ?? new List<ScopeMessage.ScopeMessageOrderedGroup>(), ShowManualSteps = showManualSteps, AllowRequired = allowRequired,
                ExtendedScope = extendedScope, ContainerFlowId = containerFlowId, ShowDataScope = showDataScope, ShowCommentsScope = showCommentsScope
            };
        }
    }
}
