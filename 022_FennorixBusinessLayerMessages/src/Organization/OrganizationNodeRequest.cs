using System;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class OrganizationNodeRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        /// <summary>
        /// The id of each tenant's root node.
        /// </summary>
        public static readonly Guid RootNodeId = new Guid("11111111-1111-1111-1111-111111111111");

        /// <summary>
        /// With this constructor NodeId is Guid.Empty, which is not RootNodeId.
        /// </summary>
        public OrganizationNodeRequest()
        {
        }

        public OrganizationNodeRequest(Guid nodeId)
        {
            NodeId = nodeId;
        }

        public Guid NodeId { get; set; }
    }
}
