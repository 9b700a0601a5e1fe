using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// An entry of the organization's log: what a user did on a node, or on a group or user (the
    /// item) of it, from which tool and address, and when.
    /// </summary>
    public class OrganizationNodeLogEntry
    {
        public Guid NodeId { get; set; }

        public string Source { get; set; }

        public string ActionName { get; set; }

        public Guid UserId { get; set; }

        public string IpAddress { get; set; }

        public string MacAddress { get; set; }

        public Guid ItemId { get; set; }

        public string ItemName { get; set; }

        public DateTime TimeStamp { get; set; }
    }
}
