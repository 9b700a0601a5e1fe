using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one flow.
    /// </summary>
    public interface IFlowRequest
    {
        Guid FlowId { get; }
    }
}
