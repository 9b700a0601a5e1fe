using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A step of a flow.
    /// </summary>
    public class FlowStepModel
    {
        public Guid FlowStepId { get; set; }
        public Guid TemplateStepId { get; set; }
        public string Name { get; set; }
    }
}
