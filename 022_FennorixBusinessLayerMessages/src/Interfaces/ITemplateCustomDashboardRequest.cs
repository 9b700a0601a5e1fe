using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one template item, checked against the caller's rights on it.
    /// </summary>
    public interface ITemplateCustomDashboardRequest
    {
        Guid CustomDashboardId { get; }
    }
}
