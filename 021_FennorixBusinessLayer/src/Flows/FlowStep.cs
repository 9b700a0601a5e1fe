using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A step a flow has reached: when it started, its state, the step before it and the
    /// addressees (FlowStepTos) it was sent to.
    /// </summary>
    public class FlowStep
    {
        private List<FlowStepTo> flowStepTos = new List<FlowStepTo>();

        public Guid FlowStepId { get; set; }

        public string FlowStepName { get; set; }

        public string Name { get; set; }

        public DateTime TimeStarted { get; set; }

        public StepStatus StepStatus { get; set; }

        public FlowStep PreviousStep { get; set; }

        public List<FlowStepTo> FlowStepTos { get { return flowStepTos; } set { flowStepTos = value; } }
    }
}
