namespace Fennorix.BusinessLayer.Models.Configuration
{
    /// <summary>
    /// The message queue a sender service takes its notifications from.
    /// </summary>
    [System.Serializable]
    public class MessageQueueConfigurationModel
    {
        public string ServerConnectionString { get; set; }

        public string QueueName { get; set; }
    }
}
