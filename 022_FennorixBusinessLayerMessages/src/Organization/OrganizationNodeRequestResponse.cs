using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// A node of the organization tree with its sub-nodes; nodes sort by name.
    /// </summary>
    [Serializable]
    public class OrganizationNodeRequestResponse : IComparable<OrganizationNodeRequestResponse>
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public bool Enabled { get; set; } = true;

        public bool IsWorkQueue { get; set; }

        public List<OrganizationNodeRequestResponse> SubNodes { get; set; } = new List<OrganizationNodeRequestResponse>();

        /// <summary>
        /// An enabled node with an id.
        /// </summary>
        public bool IsValid()
        {
            return Enabled && Id != Guid.Empty;
        }

        public int CompareTo(OrganizationNodeRequestResponse other)
        {
            return string.Compare(Name, other?.Name, StringComparison.CurrentCulture);
        }
    }
}
