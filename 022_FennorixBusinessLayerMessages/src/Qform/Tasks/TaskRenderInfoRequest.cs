/*
 * Identifies a task to render by its flow id, task id and target task id.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    [System.Serializable]
    public class TaskRenderInfoRequest
    {
        public Guid FlowId { get; set; }

        public Guid TaskId { get; set; }

        public Guid TaskToId { get; set; }
    }
}
