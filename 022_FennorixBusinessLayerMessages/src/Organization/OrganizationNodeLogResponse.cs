using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// The log of an organization node, group or user, newest entry first.
    /// </summary>
    [Serializable]
    public class OrganizationNodeLogResponse
    {
        public List<OrganizationNodeLogEntryResponse> Entries { get; set; }
    }
}
