/*
 * Moves the group with this Guid to the target node.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class MoveGroupMessage
    {
        public Guid GroupId { get; set; }
        public Guid ToNodeId { get; set; }
    }
}
