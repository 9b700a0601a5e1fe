using System.Threading.Tasks;
using Fennorix.Integrations.TuID.DTOs;

namespace Fennorix.Integrations.Services.TuID
{
    /// <summary>
    /// The calls TuIDConnector makes on the signing service.
    /// </summary>
    internal interface ITuIDClient
    {
        Task<CreateSignProcessResponseDTO> CreateSignProcess(CreateSignProcessDTO input);

        /// <summary>Throws ProcessNotFoundException when the service does not know the process.</summary>
        Task<GetSignProcessResponseDTO> GetSignProcessAsync(string signProcessId);

        Task<GetDocumentResponseDTO> GetDocumentAsync(string documentId);

        /// <summary>Throws ProcessNotFoundException when the service does not know the process.</summary>
        Task DeleteSignProcessAsync(string signProcessId);
    }
}
