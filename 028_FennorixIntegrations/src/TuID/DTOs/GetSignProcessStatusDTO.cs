/*
 * Carries the id of the signing process whose status is requested.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class GetSignProcessStatusDTO
    {
        public string SignProcessId { get; set; }
    }
}
