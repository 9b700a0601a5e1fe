using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request about one template item, checked against the caller's rights on it.
    /// </summary>
    public interface ITemplateViewRequest
    {
        Guid ViewId { get; }
    }
}
