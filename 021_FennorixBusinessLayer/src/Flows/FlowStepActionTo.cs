using System;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// One addressee of a flow step action: the subject sent and when it was dispatched,
    /// delivered and read.
    /// </summary>
    public class FlowStepActionTo
    {
        public Guid Id { get; set; }

        public Guid FlowStepActionId { get; set; }

        public Guid? UserId { get; set; }

        public string Subject { get; set; }

        public DateTime? Dispatched { get; set; }

        public DateTime? Delivered { get; set; }

        public DateTime? Read { get; set; }
    }
}
