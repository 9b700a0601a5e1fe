using System;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>A step a flow went through: the template step it ran and when it ended.</summary>
    [Serializable]
    public class FlowStepMessage
    {
        public Guid Id { get; set; }

        public SimpleTemplateStepMessage TemplateStep { get; set; }

        public DateTime TimeStarted { get; set; }

        public DateTime? TimeEnded { get; set; }

        /// <summary>The record that closes a visit of a container step (sub-process, worklet).</summary>
        public bool IsGroupOutputStep { get; set; }
    }
}
