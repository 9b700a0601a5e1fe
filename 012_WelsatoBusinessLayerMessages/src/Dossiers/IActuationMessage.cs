using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message about one actuation.
    /// </summary>
    public interface IActuationMessage
    {
        Guid ActuationId { get; }
    }
}
