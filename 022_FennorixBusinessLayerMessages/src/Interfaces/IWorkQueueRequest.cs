using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one work queue, checked against the caller's membership of it.
    /// </summary>
    public interface IWorkQueueRequest
    {
        Guid WorkQueueId { get; }
    }
}
