using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A member of the organization that security roles and groups can hold: a node, a group or a
    /// user.
    /// </summary>
    public class SecurityMember : Fennorix.BusinessLayer.Interfaces.IFlowRoleMember, Fennorix.BusinessLayer.Interfaces.ITemplateRoleMember
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; } = true;

        public string LdapPath { get; set; }

        public SecurityMemberType MemberType { get; set; }

        /// <summary>
        /// The node that holds the member; empty for the root node.
        /// </summary>
        public Guid ParentNodeId { get; set; }
    }
}
