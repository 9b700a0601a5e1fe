namespace Fennorix.Steps.RunTime.RunTimeNotifications
{
    /// <summary>
    /// A file sent with a mail notification.
    /// </summary>
    public class EmailAttachment
    {
        public EmailAttachment(byte[] content, string name)
        {
            Content = content;
            Name = name;
        }

        public byte[] Content { get; private set; }

        public string Name { get; private set; }
    }
}
