namespace Fennorix.Steps.RunTime.Interfaces
{
    /// <summary>
    /// The addresses, texts and attachments of a mail step, whose tags are replaced before sending.
    /// </summary>
    public interface IMailConfiguration
    {
        string To { get; set; }

        string Subject { get; set; }

        string Body { get; set; }

        string Attachments { get; set; }
    }
}
