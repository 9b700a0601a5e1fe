using System;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// Which nodes below a node are read: all levels or the first, with the disabled ones or not,
    /// only work queues or not.
    /// </summary>
    public class NodeChildrenConstraints
    {
        public Guid NodeId { get; set; }

        public bool Recursive { get; set; }

        public bool IncludeDisabledNodes { get; set; }

        public bool OnlyWorkQueues { get; set; }
    }
}
