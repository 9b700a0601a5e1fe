using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A version of a template (packages area; only what the flow run time reads).
    /// </summary>
    public class TemplateVersion
    {
        public Guid Id { get; set; }

        public Guid TemplateId { get; set; }

        public string Name { get; set; }

        public List<TemplateStep> Steps { get; set; } = new List<TemplateStep>();

        public List<TemplateData> Data { get; set; } = new List<TemplateData>();

        public List<TemplateStepConnection> Connections { get; set; } = new List<TemplateStepConnection>();

        public TemplateStep FindStep(Guid templateStepId)
        {
            return Steps.Find(s => s.Id == templateStepId);
        }
    }
}
