namespace Fennorix.EventHub.Dtos
{
    /// <summary>
    /// The kind of package item an event is about.
    /// </summary>
    public enum Item
    {
        Data,
        Domain,
        Role,
        Form,
    }
}
