/*
 * Holds a single pending task rather than a list of them.
 */
namespace Fennorix.Integrations.TuID.DTOs
{
    public class TaskForSignleDocumentDTO
    {
        public PendingTaskDTO Pending { get; set; }
    }
}
