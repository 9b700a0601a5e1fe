using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A thread as the BPA shows it: its id, the step it stands on and its status in the BPA's
    /// terms (on hold while its flow is paused, on error once it failed).
    /// </summary>
    public partial class FlowThreadMessage
    {
        public Guid Id { get { return ThreadId; } set { ThreadId = value; } }

        public FlowStepMessage CurrentStep { get; set; }

        public ThreadStatus ThreadStatus { get; set; }
    }
}
