namespace Fennorix.Web.Services.Messages
{
    public class ExtendedPropertyMessage
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }
}
