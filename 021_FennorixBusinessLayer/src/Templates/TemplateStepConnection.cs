using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A connection between two steps of a template version, leaving its step through a connector
    /// (packages area; only what the flow run time reads).
    /// </summary>
    public class TemplateStepConnection
    {
        public Guid Id { get; set; }

        public Guid FromTemplateStepId { get; set; }

        public string FromTemplateStepConnectorId { get; set; }

        public Guid ToTemplateStepId { get; set; }

        public bool IsDefault { get; set; }

        public bool IsError { get; set; }
    }
}
