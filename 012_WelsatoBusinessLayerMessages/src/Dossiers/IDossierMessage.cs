using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message about one dossier.
    /// </summary>
    public interface IDossierMessage
    {
        Guid DossierId { get; }
    }
}
