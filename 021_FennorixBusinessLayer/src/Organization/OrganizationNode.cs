using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Security;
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

        /// <summary>
        /// A work queue's settings: when it takes tasks, what it notifies, and whom.
        /// </summary>
        public bool DefinesValidity { get; set; }

        public DateTime? ValidFrom { get; set; }

        public DateTime? ValidTo { get; set; }

        public bool NotifiesNewTasks { get; set; }

        public bool NotifiesSignature { get; set; }

        public bool NotifiesTimeActions { get; set; }

        public bool DefinesMembersToNotify { get; set; }

        public List<Guid> MembersToNotify { get; set; } = new List<Guid>();

        /// <summary>
        /// The node's direct members (sub-nodes, groups and users), once filled.
        /// </summary>
        public List<SecurityMember> Members { get; set; } = new List<SecurityMember>();

        /// <summary>
        /// The roles allowed on the work queue, each with the operations it gives there, once filled.
        /// </summary>
        public List<KeyValuePair<Guid, string>> WorkQueuePermissions { get; set; } = new List<KeyValuePair<Guid, string>>();
    }
}
