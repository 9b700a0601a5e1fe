using Fennorix.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// How a bot is told of a new job; QueuePath names the queue of the queue-based types.
    /// </summary>
    public class BotNotification
    {
        public BotNotificationType NotificationType { get; set; }

        public string QueuePath { get; set; }
    }
}
