using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A stage a flow has gone through; the open one has no end.
    /// </summary>
    [Serializable]
    public class FlowStageMessage
    {
        public Guid StageId { get; set; }

        public Guid FlowId { get; set; }

        public DateTime TimeStarted { get; set; }

        public DateTime? TimeEnded { get; set; }
    }
}
