using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// A message that adds a named item to a dossier.
    /// </summary>
    public interface INewDossierItemMessage
    {
        String Name { get; }
    }
}
