using System;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// A waiting step of a flow: its id, name, description and template step.
    /// </summary>
    public class FlowStepMessage
    {
        public Guid FlowStepId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid TemplateStepId { get; set; }

        public FlowStepMessage()
        {
        }

        public FlowStepMessage(Guid flowStepId, string name, string description, Guid templateStepId)
        {
            FlowStepId = flowStepId;
            Name = name;
            Description = description;
            TemplateStepId = templateStepId;
        }
    }
}
