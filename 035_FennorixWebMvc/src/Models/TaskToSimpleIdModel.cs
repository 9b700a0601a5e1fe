using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task by its flow, step and addressee, as a work queue operation reports it.
    /// </summary>
    public class TaskToSimpleIdModel
    {
        public TaskToSimpleIdModel(Guid flowId, Guid taskId, Guid taskToId)
        {
            FlowId = flowId;
            TaskId = taskId;
            TaskToId = taskToId;
        }

        public Guid FlowId { get; }
        public Guid TaskId { get; }
        public Guid TaskToId { get; }
    }
}
