using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A group to create in NodeId, or, with Group set, an existing group to move to its NodeId.
    /// </summary>
    [Serializable]
    public class NewGroupRequest : BaseRequestWithSession
    {
        public NewGroupRequest()
        {
        }

        public NewGroupRequest(Guid nodeId, string name, string description)
        {
            NodeId = nodeId;
            Name = name;
            Description = description;
        }

        public NewGroupRequest(GroupRequestResponse group)
        {
            Group = group;
            NodeId = group.NodeId;
        }

        public Guid NodeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public GroupRequestResponse Group { get; set; }
    }
}
