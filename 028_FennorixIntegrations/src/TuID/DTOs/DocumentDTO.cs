/*
 * A document's id, URL and content text within a signing process.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class DocumentDTO
    {
        public string Id { get; set; }
        public string Url { get; set; }
        public string Content { get; set; }
    }
}
