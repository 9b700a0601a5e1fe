using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// A thread of a flow: the step it stands on, its status and its errors.
    /// </summary>
    [Serializable]
    public partial class FlowThreadMessage
    {
        public Guid ThreadId { get; set; }

        public Guid FlowId { get; set; }

        public Guid? CurrentStepId { get; set; }

        public ThreadStatus Status { get; set; }

        public string ErrorMessage { get; set; }
    }
}
