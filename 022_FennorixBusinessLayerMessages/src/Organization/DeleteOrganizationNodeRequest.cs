using System;
using Qframework.BackEnd.Messages;

namespace Fennorix.BusinessLayer.Messages.Organization
{
    [Serializable]
    public class DeleteOrganizationNodeRequest : BaseRequestWithSession
    {
        /// <summary>
        /// No constructor sets it, so it stays Guid.Empty unless assigned.
        /// </summary>
        public Guid NodeId { get; set; }
    }
}
