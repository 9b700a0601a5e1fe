/*
 * Serializable holder of a FlowResponse, two Guids, a step name and a StepStatus.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;
    using Fennorix.Common;

    [Serializable]
    public class FlowStepToReference
    {
        public FlowResponse Flow { get; set; }

        public Guid FlowStepId { get; set; }

        /// <summary>
        /// This is set apart from FlowStepId, and nothing here checks how the two relate.
        /// </summary>
        public Guid FlowStepToId { get; set; }

        public string StepName { get; set; }

        public StepStatus StepStatus { get; set; }
    }
}
