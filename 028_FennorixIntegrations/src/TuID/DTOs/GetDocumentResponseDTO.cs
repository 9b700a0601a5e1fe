/*
 * Holds the raw bytes of a document returned by a fetch.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class GetDocumentResponseDTO
    {
        public byte[] Document { get; set; }
    }
}
