/*
 * Holds the list of pending tasks of a signing process.
 */
using System.Collections.Generic;

namespace Fennorix.Integrations.TuID.DTOs
{
    public class TaskDTO
    {
        public List<PendingTaskDTO> Pending { get; set; }

    }
}
