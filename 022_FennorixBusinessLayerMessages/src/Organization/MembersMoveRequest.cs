using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// Users and groups to move to the node NodeId.
    /// </summary>
    [Serializable]
    public class MembersMoveRequest : BaseRequestWithSession, IOrganizationNodeRequest
    {
        public Guid NodeId { get; set; }

        public List<Guid> Members { get; set; } = new List<Guid>();
    }
}
