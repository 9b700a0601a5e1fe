/*
 * Input for creating a user: a name, a description and the Guid of its node.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class CreateUserMessage
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid UserNodeId { get; set; }

    }
}
