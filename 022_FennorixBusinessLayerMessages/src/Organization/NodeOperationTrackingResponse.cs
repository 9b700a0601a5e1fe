using System;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// An operation a user holds on a node, and the role and member (the user, a group or a node above him) it comes through.
    /// </summary>
    [Serializable]
    public class NodeOperationTrackingResponse
    {
        public Guid NodeId { get; set; }

        public string NodeName { get; set; }

        public string Operation { get; set; }

        public Guid RoleId { get; set; }

        public string RoleName { get; set; }

        public Guid MemberId { get; set; }

        public string MemberName { get; set; }
    }
}
