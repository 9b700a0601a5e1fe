using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A recipient of a flow stage's notifications.
    /// </summary>
    public class FlowStageTo
    {
        public Guid Id { get; set; }
    }
}
