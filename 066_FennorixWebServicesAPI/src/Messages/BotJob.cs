/*
 * Identifies a bot job by its flow, flow step and bot Guids.
 */
using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    public class BotJob
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid BotId { get; set; }
    }
}
