using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// An operation a user holds on a node, and the role and member it comes through.
    /// </summary>
    public class NodeOperationTracking
    {
        public Guid NodeId { get; set; }

        public string NodeName { get; set; }

        public string Operation { get; set; }

        public Guid RoleId { get; set; }

        public string RoleName { get; set; }

        public Guid MemberId { get; set; }
    }
}
