namespace Fennorix.Integrations.WhatsApp.Response
{
    /// <summary>
    /// Declared order sets the numeric values 0 to 2, so reordering changes stored or serialized
    /// numbers.
    /// </summary>
    public enum SendMessageResponseStatus
    {
        Sent,
        PartiallySent,
        Error
    }
}
