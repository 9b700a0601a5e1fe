/*
 * Picks a data item of a flow, plus an instance number, as an IFlowRequest.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;

using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class DocumentDataRequest : IFlowRequest
    {
        public Guid FlowId { get; set; }
        public Guid DataId { get; set; }
        public int Instance { get; set; }
    }
}
