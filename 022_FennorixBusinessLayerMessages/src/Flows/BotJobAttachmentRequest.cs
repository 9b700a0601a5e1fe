using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names an attachment of the flow of a bot's job.
    /// </summary>
    [Serializable]
    public class BotJobAttachmentRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid BotId { get; set; }

        public Guid AttachId { get; set; }

        public Guid FlowStepId { get; set; }

        public BotJobAttachmentRequest() { }

        /// <summary>
        /// Parameter order differs from the property order: flow, step, bot, then attachment.
        /// </summary>
        public BotJobAttachmentRequest(Guid flowId, Guid flowStepId, Guid botId, Guid attachId)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            BotId = botId;
            AttachId = attachId;
        }
    }
}
