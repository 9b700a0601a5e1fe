using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A role of a flow, made from a template role, with its members; a role may be a member of
    /// another.
    /// </summary>
    public class FlowRole : IFlowRoleMember
    {
        private List<IFlowRoleMember> members = new List<IFlowRoleMember>();

        public FlowRole()
        {
        }

        /// <summary>
        /// The flow's role made from the template role, which it keeps to take its members from.
        /// </summary>
        public FlowRole(Flow flow, TemplateRole templateRole)
        {
            Flow = flow;
            FlowId = flow.Id;
            TemplateRole = templateRole.Id;
            TemplateRoleItem = templateRole;
            Name = templateRole.Name;
            IsMultiUser = templateRole.IsMultiUser;
        }

        public Flow Flow { get; set; }

        public Guid FlowId { get; set; }

        public Guid TemplateRole { get; set; }

        /// <summary>
        /// The role's id in its flow: its template role's.
        /// </summary>
        public Guid Id { get { return TemplateRole; } set { TemplateRole = value; } }

        /// <summary>
        /// The template role the role was made from, as it was read.
        /// </summary>
        public TemplateRole TemplateRoleItem { get; set; }

        public string Name { get; set; }

        public bool IsMultiUser { get; set; }

        public ItemStatus Status { get; set; }

        public List<IFlowRoleMember> Members { get { return members; } set { members = value; } }
    }
}
