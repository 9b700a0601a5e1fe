/*
 * Reply for creating a signing process with process type, id, self link, pending tasks and a list
 * of documents.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.DTOs
{
    public class CreateSignProcessResponseDTO
    {
        public string ProcessType { get; set; }
        public string Id { get; set; }
        public string Self { get; set; }
        public TaskDTO Tasks { get; set; }
        public List<DocumentDTO> Documents { get; set; }
    }
}
