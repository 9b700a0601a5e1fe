using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names a bot's job on a flow step; as a reply, a job the bot has to run.
    /// </summary>
    [Serializable]
    public class BotJobRequestResponse : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid BotId { get; set; }

        public BotJobStatus Status { get; set; }

        public string Message { get; set; }

        public BotJobRequestResponse() { }

        public BotJobRequestResponse(Guid flowId, Guid flowStepId, Guid botId)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            BotId = botId;
        }
    }
}
