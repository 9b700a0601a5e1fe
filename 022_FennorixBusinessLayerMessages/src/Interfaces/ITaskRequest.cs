using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one task: the flow, its step and the step's addressee.
    /// </summary>
    public interface ITaskRequest
    {
        Guid FlowId { get; }
        Guid FlowStepId { get; }
        Guid FlowStepToId { get; }
    }
}
