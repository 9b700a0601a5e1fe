namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A downloaded file: its name and content.
    /// </summary>
    public class AttachmentContentModel
    {
        public string Name { get; set; }
        public byte[] Content { get; set; }
    }
}
