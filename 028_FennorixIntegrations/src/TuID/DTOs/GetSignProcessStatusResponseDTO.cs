/*
 * Wraps a signing process status as a SingProcessStatusDTO value.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class GetSignProcessStatusResponseDTO
    {
        public SingProcessStatusDTO Status { get; set; }
    }
}
