namespace Fennorix.EventHub.Dtos.Package.Operations.DataDomains
{
    /// <summary>
    /// An item of a list domain: its key and the value shown for it.
    /// </summary>
    public class DomainItemDto
    {
        public string Key { get; set; }

        public string Value { get; set; }
    }
}
