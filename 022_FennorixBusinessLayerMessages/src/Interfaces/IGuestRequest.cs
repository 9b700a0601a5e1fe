using System;

namespace Fennorix.BusinessLayer.Messages.Interfaces
{
    /// <summary>
    /// A request made without a session; RequestedItemId is the item the guest access is checked
    /// against.
    /// </summary>
    public interface IGuestRequest
    {
        Guid RequestedItemId { get; }
    }
}
