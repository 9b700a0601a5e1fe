using System;

namespace Fennorix.BPM.Mvc.Models.Request
{
    /// <summary>
    /// A template as a panel posts it.
    /// </summary>
    public class SimpleTemplateRequest : SimplePackageRequest
    {
        public Guid ProductionVersionId { get; set; }
    }
}
