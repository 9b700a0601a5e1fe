using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A comment written on a flow.
    /// </summary>
    [Serializable]
    public class FlowCommentMessage
    {
        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        /// <summary>
        /// Nullable, so a comment may have no step or no user.
        /// </summary>
        public Guid? FlowStepId { get; set; }

        public Guid? UserId { get; set; }

        public string Comment { get; set; }

        public DateTime TimeCreated { get; set; }
    }
}
