using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// Base of the items that belong to a flow (counters, attachments), each with its own id.
    /// </summary>
    public abstract class FlowItem
    {
        public Guid Id { get; set; }

        public Flow Flow { get; set; }
    }
}
