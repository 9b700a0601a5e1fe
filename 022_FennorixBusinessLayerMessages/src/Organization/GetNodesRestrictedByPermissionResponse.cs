using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class GetNodesRestrictedByPermissionResponse
    {
        /// <summary>
        /// Starts empty, so a response naming no nodes carries an empty list rather than null.
        /// </summary>
        public List<Guid> NodeIds { get; set; } = new List<Guid>();
    }
}
