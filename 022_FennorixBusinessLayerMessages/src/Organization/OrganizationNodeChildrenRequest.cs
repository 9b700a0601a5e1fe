using System;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// Asks for the children of a node, down the whole subtree when Recursive.
    /// </summary>
    [Serializable]
    public class OrganizationNodeChildrenRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        /// <summary>
        /// Same value as OrganizationNodeRequest.RootNodeId, read when this class's statics are
        /// initialized.
        /// </summary>
        public static readonly Guid RootNodeId = OrganizationNodeRequest.RootNodeId;

        public OrganizationNodeChildrenRequest()
        {
        }

        public OrganizationNodeChildrenRequest(Guid nodeId, string operation, bool recursive)
        {
            NodeId = nodeId;
            Operation = operation;
            Recursive = recursive;
        }

        public Guid NodeId { get; set; }

        public string Operation { get; set; }

        public bool Recursive { get; set; }

        /// <summary>
        /// Defaults to true. The initializer runs before either constructor body, so both
        /// constructors keep it.
        /// </summary>
        public bool IncludeDisabledNodes { get; set; } = true;
    }
}
