namespace Qframework.Senders.Common.SendersConfiguration
{
    /// <summary>
    /// The configuration of an SMTP sender, stored as JSON with the sender.
    /// </summary>
    public class SMTPConfiguration
    {
        public string Server { get; set; }

        public int Port { get; set; } = 25;

        public bool EnableSsl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string FromAddress { get; set; }

        public string FromName { get; set; }
    }
}
