using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of a work queue's tasks: the queue (an organization node) it lists.
    /// </summary>
    public class WorkQueueViewModel : ViewModel
    {
        /// <summary>
        /// Each row also carries its task's ids, which link it and its buttons to the task, and its
        /// status and user, which tell whether it waits or who has it.
        /// </summary>
        public WorkQueueViewModel() : base(ViewType.WorkQueueInbox)
        {
            ColumnsId = new System.Collections.Generic.List<string> { "FlowId", "FlowStepId", "FlowStepToId", "TaskToStatus", "TaskToUserId" };
        }

        public Guid NodeId { get; set; }
    }
}
