using System;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task of a flow as its response form shows and posts it: the step and addressee, the
    /// subject, the chosen response and the comment.
    /// </summary>
    public class TaskModel : FlowModel
    {
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public string TaskName { get; set; }
        public string TaskDescription { get; set; }
        public InteractionItemModel TaskSubject { get; set; } = new InteractionItemModel();
        public TaskResponseModel TaskResponse { get; set; } = new TaskResponseModel();
        public string FlowComment { get; set; }
        public byte Progress { get; set; }
    }
}
