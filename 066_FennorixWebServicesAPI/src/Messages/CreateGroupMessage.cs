/*
 * Input for creating a group: a name, a description and the Guid of its node.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class CreateGroupMessage
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid GroupNodeId { get; set; }

    }
}
