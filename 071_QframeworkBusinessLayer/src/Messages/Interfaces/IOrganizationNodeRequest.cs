using System;

namespace Qframework.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one organization node, checked against the caller's rights on it.
    /// </summary>
    public interface IOrganizationNodeRequest
    {
        Guid NodeId { get; }
    }
}
