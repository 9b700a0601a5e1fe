using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// One entry of a dossier's log.
    /// </summary>
    [Serializable]
    public class DossierLogEntryMessage
    {
    }
}
