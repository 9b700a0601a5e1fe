/*
 * Serializable holder of a FlowResponse, three Guids, a step name, an ActionType and a firing
 * DateTime.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;
    using Fennorix.Common;

    [Serializable]
    public class FlowStepActionToReference
    {
        public FlowResponse Flow { get; set; }

        public Guid FlowStepActionToId { get; set; }

        public Guid FlowStepActionId { get; set; }

        public Guid FlowStepId { get; set; }

        public string StepName { get; set; }

        public ActionType ActionClass { get; set; }

        /// <summary>
        /// DateTime is a value type, so this reads DateTime.MinValue until it is assigned.
        /// </summary>
        public DateTime TimeFired { get; set; }
    }
}
