using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// One iteration of a flow stage.
    /// </summary>
    public class FlowStageHistory
    {
        public Guid Id { get; set; }
    }
}
