using System;
using Fennorix.Common;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A view of a work queue's tasks: the queue (an organization node) it lists.
    /// </summary>
    public class WorkQueueViewModel : ViewModel
    {
        public WorkQueueViewModel() : base(ViewType.WorkQueueInbox)
        {
        }

        public Guid NodeId { get; set; }
    }
}
