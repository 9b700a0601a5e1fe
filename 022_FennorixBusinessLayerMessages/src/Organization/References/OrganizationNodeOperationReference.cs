/*
 * Serializable holder that names a node by Guid and name, with an AccessLevel and an operation
 * given as free text.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Qframework.Common;

    [Serializable]
    public class OrganizationNodeOperationReference
    {
        public Guid NodeId { get; set; }

        public string NodeName { get; set; }

        public AccessLevel AccessLevel { get; set; }

        public string Operation { get; set; }
    }
}
