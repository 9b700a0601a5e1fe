using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    /// <summary>
    /// Asks which of the nodes the current user may do the operation on.
    /// </summary>
    [Serializable]
    public class GetNodesRestrictedByPermissionRequest : BaseRequestWithSession
    {
        public List<Guid> NodeIds { get; set; } = new List<Guid>();

        public string Operation { get; set; }
    }
}
