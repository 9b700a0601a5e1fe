using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// An entry of a flow's log.
    /// </summary>
    public class FlowLogEntry
    {
        public Guid Id { get; set; }
    }
}
