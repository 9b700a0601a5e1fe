using System;

namespace Fennorix.BusinessLayer.Messages.Lists
{
    public partial class WorkQueueTasksToListRequest
    {
        public WorkQueueTasksToListRequest()
        {
        }

        /// <summary>
        /// The tasks of the package's flows addressed to the work queue.
        /// </summary>
        public WorkQueueTasksToListRequest(Guid packageId, Guid workQueueId) : base(packageId)
        {
            WorkQueueId = workQueueId;
        }
    }
}
