/*
 * Plain data holder for one template role: display fields, the members it lists, flags for
 * multi-user, restricted selection and system roles, a list of member restrictions and a rule. Two
 * nested classes give the shape of each member entry and each restriction entry.
 */
using System;
using System.Collections.Generic;
using Fennorix.Common;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Templates.Actions
{
    public class CreateUpdateTemplateRoleRequest
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string ToolTip { get; set; }
        public short TabOrder { get; set; }
        public string Label { get; set; }
        public List<TemplateRoleMemberRequest> Members { get; set; } = new List<TemplateRoleMemberRequest>();
        public bool IsMultiUser { get; set; }
        public bool RestrictsMemberSelection { get; set; }
        public bool IsSystem { get; set; }
        /// <summary>
        /// Each entry pairs a security member id with a restriction rule, and the list starts
        /// empty, like Members.
        /// </summary>
        public List<TemplateRoleMemberRestrictionRequest> Restrictions { get; set; } = new List<TemplateRoleMemberRestrictionRequest>();
        public TemplateRoleRule Rule { get; set; }


        public class TemplateRoleMemberRequest
        {
            public Guid Id { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
            public TemplateRoleMemberType Type { get; set; }
        }

        public class TemplateRoleMemberRestrictionRequest
        {
            public Guid SecurityMemberId { get; set; }
            public TemplateRoleMemberRestrictionRule Rule { get; set; }
        }
    }
}
