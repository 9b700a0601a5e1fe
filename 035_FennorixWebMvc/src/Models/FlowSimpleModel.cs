using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A flow picked for an operation, with the package (its template's container) that grants it.
    /// </summary>
    public class FlowSimpleModel
    {
        public Guid FlowId { get; set; }
        public Guid ContainerId { get; set; }
    }
}
