using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// A flow as its pages show it: the flow, its template and version.
    /// </summary>
    public class FlowModel
    {
        public Guid FlowId { get; set; }
        public Guid TemplateId { get; set; }
        public Guid VersionId { get; set; }
    }
}
