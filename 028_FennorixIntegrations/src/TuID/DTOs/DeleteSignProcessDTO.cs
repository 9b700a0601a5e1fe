/*
 * Identifies, by id, the signing process a delete request targets.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class DeleteSignProcessDTO
    {
        public string SignProcessId { get; set; }
    }
}
