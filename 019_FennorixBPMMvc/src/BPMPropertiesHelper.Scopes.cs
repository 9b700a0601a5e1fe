using System;
using System.Collections.Generic;
using System.Web.Mvc;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;

namespace Fennorix.BPM.Mvc
{
    /// <summary>
    /// The properties of an item's scope over its flow (a bot's, a flow form's) and the radio
    /// button lists of the template items' panels.
    /// </summary>
    public static partial class BPMPropertiesHelper
    {
        /// <summary>
        /// By default, orderedGroups is null and containerFlowId is Guid.Empty; the show flags are
        /// on unless a caller turns them off.
        /// </summary>
        public static ItemsScopeModel CreateItemsScopeProperty(string name, string propertyName, string groupName, int position, ItemScope scope,
            ScopeMessageAttachmentItem attachmentScope, List<ScopeMessageDataItem> dataScope, List<ScopeMessageRoleItem> rolesScope, ScopeMessageCommentItem commentsScope,
            List<ScopeMessageOrderedGroup> orderedGroups = null, bool showRequired = true, bool showInstances = true, ExtendedItemScope extendedScope = ExtendedItemScope.None,
            Guid containerFlowId = default(Guid), bool showComments = true, bool showManualSteps = true)
        {
            var property = new ItemsScopeModel
            {
                Name = name, Label = propertyName, GroupName = groupName, TabOrder = position, Scope = scope, RenderLabel = !string.IsNullOrEmpty(propertyName),
                AttachmentScope = attachmentScope, DataScope = dataScope, RolesScope = rolesScope, CommentsScope = commentsScope, OrderedGroups = orderedGroups,
                ShowRequired = showRequired, ShowInstances = showInstances, ExtendedScope = extendedScope, ContainerFlowId = containerFlowId,
                ShowComments = showComments, ShowManualSteps = showManualSteps
            };
            // This runs after the initializer, so it sees the scope lists and flags set above. The
            // subcomponents are only added here, so a model built without this call has none.
            property.AddSubcomponents();
            return property;
        }

        /// <summary>
        /// Radio buttons of the given options, each showing its own subcomponent.
        /// </summary>
        public static BPMComplexRadioButtonListModel CreateComplexRadioButtonProperty(string name, string propertyName, string groupName, int position, ItemScope scope,
            List<SelectListItem> listOptions = null)
        {
            // The options pass through as given, so with the default the list stays null rather
            // than empty.
            return new BPMComplexRadioButtonListModel
            {
                Name = name, Label = propertyName, GroupName = groupName, TabOrder = position, Scope = scope, ControlType = ControlType.RadioButton,
                RenderLabel = !string.IsNullOrEmpty(propertyName), ListOptions = listOptions
            };
        }
    }
}
