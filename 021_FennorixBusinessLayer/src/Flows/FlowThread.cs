using System;
using System.Collections.Generic;
using System.Text;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A line of execution of a flow: the step it stands on, its status and how long it waits.
    /// </summary>
    public class FlowThread
    {
        private List<FlowThread> childThreads = new List<FlowThread>();
        /// <summary>
        /// Created once and never replaced. Callers append to this same builder through
        /// ErrorMessage.
        /// </summary>
        private StringBuilder errorMessage = new StringBuilder();

        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public Guid TenantId { get; set; }

        public Flow Flow { get; set; }

        public Guid? CurrentStepId { get; set; }

        public FlowStep CurrentStep { get; set; }

        public Guid? ParentThreadId { get; set; }

        public FlowStep ParentStep { get; set; }

        public FlowThread ParentThread { get; set; }

        /// <summary>
        /// Holding a child here doesn't set that child's ParentThread or ParentThreadId.
        /// </summary>
        public List<FlowThread> ChildThreads { get { return childThreads; } set { childThreads = value; } }

        public ThreadStatus ThreadStatus { get; set; }

        public TimeSpan Delay { get; set; }

        /// <summary>
        /// Kept apart from Delay. Nothing here derives one from the other.
        /// </summary>
        public DateTime TimeNextExecution { get; set; }

        public StringBuilder ErrorMessage { get { return errorMessage; } }
    }
}
