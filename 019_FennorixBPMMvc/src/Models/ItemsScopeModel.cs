using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;
using static Fennorix.BusinessLayer.Messages.Templates.ScopeMessage;

namespace Fennorix.BPM.Mvc.Models.CustomProperties
{
    /// <summary>
    /// What an item may see and do of its flow's instance: its attachments, data, roles and
    /// comments, each edited through its subcomponent (the part as JSON), against the data and
    /// roles of the flow <see cref="ContainerFlowId"/>.
    /// </summary>
    public class ItemsScopeModel : BPMPropertyModel
    {
        public ScopeMessageAttachmentItem AttachmentScope { get; set; }
        public List<ScopeMessageDataItem> DataScope { get; set; }
        public List<ScopeMessageRoleItem> RolesScope { get; set; }
        public ScopeMessageCommentItem CommentsScope { get; set; }
        public List<ScopeMessageOrderedGroup> OrderedGroups { get; set; }
        public bool ShowRequired { get; set; }
        public bool ShowInstances { get; set; }
        public ExtendedItemScope ExtendedScope { get; set; }
        public Guid ContainerFlowId { get; set; }
        public bool ShowComments { get; set; }
        public bool ShowManualSteps { get; set; }

        public List<PropertyModel> SubcomponentModels { get; } = new List<PropertyModel>();

        /// <summary>
        /// A subcomponent for each part of the scope, named for it, its value the part as JSON.
        /// </summary>
        public void AddSubcomponents()
        {
            AddSubcomponent(nameof(AttachmentScope), AttachmentScope);
            AddSubcomponent(nameof(DataScope), DataScope);
            AddSubcomponent(nameof(RolesScope), RolesScope);
            if (ShowComments)
                AddSubcomponent(nameof(CommentsScope), CommentsScope);
        }

        /// <summary>
        /// The scope and its parts are shown, not edited.
        /// </summary>
        public void SetReadOnlyMode()
        {
            foreach (var property in SubcomponentModels)
            {
                if (property.Scope > ItemScope.VersionLevel)
                    property.Scope = ItemScope.VersionLevel;
            }
        }

        private void AddSubcomponent(string name, object part)
        {
            SubcomponentModels.Add(BPMPropertiesHelper.CreateProperty(name, string.Empty, GroupName, SubcomponentModels.Count, Scope, JsonConvert.SerializeObject(part)));
        }
    }
}
