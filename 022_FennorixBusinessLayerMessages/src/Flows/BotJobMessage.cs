using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A bot's job with the flow data it reads and writes.
    /// </summary>
    [Serializable]
    public partial class BotJobMessage : InteractionMessage, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid BotId { get; set; }

        public BotJobStatus Status { get; set; }

        public string Message { get; set; }
    }
}
