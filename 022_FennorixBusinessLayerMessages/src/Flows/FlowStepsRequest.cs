using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Interfaces;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// Names a flow, and optionally one of its stages, whose steps are read.
    /// </summary>
    [Serializable]
    public class FlowStepsRequest : BaseRequestWithSession, IFlowRequest
    {
        public Guid FlowId { get; set; }

        public Guid? StageId { get; set; }
    }
}
