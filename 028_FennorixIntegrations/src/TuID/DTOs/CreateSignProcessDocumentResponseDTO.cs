/*
 * Reply for a single-document signing process: its type, id, self link, one pending task and one
 * document.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class CreateSignProcessDocumentResponseDTO
    {
        public string ProcessType { get; set; }
        public string Id { get; set; }
        public string Self { get; set; }
        public TaskForSignleDocumentDTO Tasks { get; set; }
        public DocumentDTO Document { get; set; }
    }
}
