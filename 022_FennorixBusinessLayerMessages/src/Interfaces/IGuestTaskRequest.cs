using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A guest request about a task, made by the addressee of a guest link.
    /// </summary>
    public interface IGuestTaskRequest
    {
        Guid TenantId { get; }
        string Email { get; }
        Guid RequestedItemId { get; }
    }
}
