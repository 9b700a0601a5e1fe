/*
 * Moves the user with this Guid to the target node.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class MoveUserMessage
    {
        public Guid UserId { get; set; }
        public Guid ToNodeId { get; set; }
    }
}
