/*
 * Input for creating an organization node under the parent node given by Guid.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class CreateOrganizationNodeMessage
    {
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid ParentNodeId { get; set; }

    }
}
