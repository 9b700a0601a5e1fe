/*
 * Adds parameters and the full step payload to the three Guids that identify a bot job.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class BotJobMessage
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid BotId { get; set; }
        public ParameterMessage[] Parameters { get; set; }
        public BotFlowStepMessage FlowStepMessage { get; set; }
    }
}
