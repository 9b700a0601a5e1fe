using System;
using System.Collections.Generic;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// An action fired on a flow step (a reminder, a notice, a time-out, ...) and the addressees
    /// it went to.
    /// </summary>
    public class FlowStepAction
    {
        private List<FlowStepActionTo> flowStepActionTos = new List<FlowStepActionTo>();

        public Guid Id { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowId { get; set; }

        public ActionType ActionClass { get; set; }

        public DateTime TimeFired { get; set; }

        public List<FlowStepActionTo> FlowStepActionTos { get { return flowStepActionTos; } set { flowStepActionTos = value; } }
    }
}
