using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A response given to a task from a list, without opening its form.
    /// </summary>
    public class QuickResponseModel
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public string ResponseKey { get; set; }
        public string Comment { get; set; }
    }
}
