/*
 * Carries the signing process id whose document is being fetched.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class GetDocumentDTO
    {
        public string SignProcessId { get; set; }
    }
}
