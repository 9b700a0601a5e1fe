namespace Qframework.Senders.Common.SendersConfiguration
{
    /// <summary>
    /// The configuration of an SMTP sender, stored as JSON with the sender in the names the system admin
    /// site writes (its SMTPConfigurationModel): the server is Host, the address sent as SystemEmail and
    /// its display name SystemUserName.
    /// </summary>
    public class SMTPConfiguration
    {
        public string Host { get; set; }

        public int Port { get; set; } = 25;

        public bool EnableSsl { get; set; }

        public string UserName { get; set; }

        public string Password { get; set; }

        public string SystemEmail { get; set; }

        public string SystemUserName { get; set; }
    }
}
