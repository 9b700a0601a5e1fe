/*
 * Moves an organization node under the new parent given by Guid.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class MoveOrganizationNodeMessage
    {
        public Guid NewParentId { get; set; }
        public Guid NodeId { get; set; }
    }
}
