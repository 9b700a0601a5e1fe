using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A task of a flow: the step and the addressee's step-to it is answered on.
    /// </summary>
    public class TaskModel : FlowModel
    {
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
    }
}
