using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A step a flow has run, with its assignees.
    /// </summary>
    [Serializable]
    public partial class FlowStepMessage
    {
        public Guid FlowStepId { get; set; }

        public Guid FlowId { get; set; }

        public Guid TemplateStepId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public StepStatus Status { get; set; }

        public DateTime TimeStarted { get; set; }

        public Guid? PreviousStepId { get; set; }

        public List<FlowStepToMessage> StepTos { get; set; } = new List<FlowStepToMessage>();

        public Guid Id { get; set; }

        public Fennorix.BusinessLayer.Messages.Templates.SimpleTemplateStepMessage TemplateStep { get; set; }

        public DateTime? TimeEnded { get; set; }

        /// <summary>The record that closes a visit of a container step (sub-process, worklet).</summary>
        public bool IsGroupOutputStep { get; set; }
    }
}
