using Fennorix.BusinessLayer.Templates.Items;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// The job a bot runs for a flow step, its status and the bot's message.
    /// </summary>
    public class BotJob
    {
        public BotJob(FlowStep step, Bot bot, BotJobStatus status)
        {
            Step = step;
            Bot = bot;
            Status = status;
        }

        public FlowStep Step { get; set; }

        public Bot Bot { get; set; }

        public BotJobStatus Status { get; set; }

        public string Message { get; set; }
    }
}
