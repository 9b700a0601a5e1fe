using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task of a work queue picked in its list, and the user it is to be assigned to.
    /// </summary>
    public class TaskToSimpleModel
    {
        public Guid FlowId { get; set; }
        public Guid TaskId { get; set; }
        public Guid TaskToId { get; set; }
        public Guid TaskToUserId { get; set; }
    }
}
