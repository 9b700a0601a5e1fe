using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Templates.Actions;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A role of a template: who may take its steps.
    /// </summary>
    public class TemplateRoleModel : ITemplateItemModel
    {
        public Guid Id { get; set; }
        public Guid ContainerId { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ToolTip { get; set; }
        public short TabOrder { get; set; }
        public string Label { get; set; }
        public bool IsMultiUser { get; set; }
        public bool RestrictsMemberSelection { get; set; }
        public bool IsSystem { get; set; }
        public bool IsReadOnly { get; set; }
        public TemplateRoleRule Rule { get; set; }
        public TemplateRoleMemberType TemplateRoleMemberType { get; set; }
        public List<TemplateRoleMemberModel> Members { get; set; } = new List<TemplateRoleMemberModel>();
        public List<TemplateRoleMemberRestrictionModel> Restrictions { get; set; } = new List<TemplateRoleMemberRestrictionModel>();
        public int MemberCount { get; set; }
        public int ParticipantAssignmentCount { get; set; }

        public TemplateItemType ItemType => TemplateItemType.TemplateRole;

        /// <summary>
        /// Builds the save request. ContainerId, TemplateRoleMemberType, IsReadOnly and the two
        /// counts are not sent.
        /// </summary>
        public CreateUpdateTemplateRoleRequest ToCreateUpdateRequest()
        {
            return new CreateUpdateTemplateRoleRequest
            {
                Id = Id, Name = Name, Description = Description, ToolTip = ToolTip, TabOrder = TabOrder, Label = Label,
                IsMultiUser = IsMultiUser, RestrictsMemberSelection = RestrictsMemberSelection, IsSystem = IsSystem, Rule = Rule,
                Members = Members.Select(m => new CreateUpdateTemplateRoleRequest.TemplateRoleMemberRequest { Id = m.Id, Name = m.Name, Description = m.Description, Type = m.MemberType }).ToList(),
                Restrictions = Restrictions.Select(r => new CreateUpdateTemplateRoleRequest.TemplateRoleMemberRestrictionRequest { SecurityMemberId = r.Member.Id, Rule = r.Rule }).ToList()
            };
        }
    }
}
