/*
 * Full view of a signing process: type, id, self link, result status, pending tasks, documents and
 * signing information with labels and signer identity.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.DTOs
{
    public class GetSignProcessResponseDTO
    {
        public string ProcessType { get; set; }
        public string Id { get; set; }
        public string Self { get; set; }
        public ResultDTO Result { get; set; }
        public TaskDTO Tasks { get; set; }
        public List<DocumentDTO> Documents { get; set; }
        public SigningInformationDTO SigningInformation { get; set; }
    }
}
