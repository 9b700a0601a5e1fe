using System;
using System.Collections.Generic;
using Fennorix.Common;
using Fennorix.BusinessLayer.Templates;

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

        public Guid Id { get { return FlowStepId; } set { FlowStepId = value; } }

        public Guid FlowId { get; set; }

        public Guid TemplateStepId { get; set; }

        public TemplateStep TemplateStep { get; set; }

        public Guid? PreviousStepId { get; set; }

        public string Description { get; set; }

        public Flow StartedFlow { get; set; }

        public string FlowStepName { get; set; }

        public string Name { get; set; }

        public DateTime TimeStarted { get; set; }

        public StepStatus StepStatus { get; set; }

        public FlowStep PreviousStep { get; set; }

        public Flow Flow { get; set; }

        public List<FlowStepTo> FlowStepTos { get { return flowStepTos; } set { flowStepTos = value; } }
    }
}
