using System;

namespace Fennorix.Web.ServicesAPI.Messages
{
    /// <summary>
    /// A waiting step of a flow, as WebOperations.GetFlowWaitingSteps gives it.
    /// </summary>
    public class FlowStepMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid TemplateStepId { get; set; }

        /// <summary>
        /// The parameterless constructor lets serializers create the object and then set its
        /// properties.
        /// </summary>
        public FlowStepMessage()
        {
        }

        public FlowStepMessage(Guid id, string name, string description, Guid templateStepId)
        {
            this.Id = id;
            this.Name = name;
            this.Description = description;
            this.TemplateStepId = templateStepId;
        }
    }
}
