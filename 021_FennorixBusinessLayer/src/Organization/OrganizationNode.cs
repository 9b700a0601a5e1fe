using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A node of the organization tree; it holds sub-nodes, groups and users.
    /// </summary>
    public class OrganizationNode : SecurityMember
    {
        public OrganizationNode()
        {
            MemberType = SecurityMemberType.OrganizationNode;
        }

        public OrganizationNode(Guid id) : this()
        {
            Id = id;
        }

        public bool IsWorkQueue { get; set; }

        public List<OrganizationNode> SubNodes { get; set; } = new List<OrganizationNode>();
    }
}
