using System;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A node to create under ParentNodeId, or, with Node set, an existing node to move there.
    /// </summary>
    [Serializable]
    public class NewOrganizationNodeRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        public NewOrganizationNodeRequest()
        {
        }

        /// <summary>
        /// Node stays null, which is what separates a create from a move.
        /// </summary>
        public NewOrganizationNodeRequest(Guid parentNodeId, string name, string description, bool isWorkQueue)
        {
            ParentNodeId = parentNodeId;
            Name = name;
            Description = description;
            IsWorkQueue = isWorkQueue;
        }

        /// <summary>
        /// Name, Description and IsWorkQueue stay at their defaults; Node carries the node to move
        /// instead.
        /// </summary>
        public NewOrganizationNodeRequest(Guid parentNodeId, OrganizationNodeRequestResponse node)
        {
            ParentNodeId = parentNodeId;
            Node = node;
        }

        public Guid ParentNodeId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsWorkQueue { get; set; }

        public OrganizationNodeRequestResponse Node { get; set; }

        /// <summary>
        /// Through IOrganizationNodeRequest, the node in question is the parent, since NodeId
        /// simply returns ParentNodeId.
        /// </summary>
        public Guid NodeId => ParentNodeId;
    }
}
