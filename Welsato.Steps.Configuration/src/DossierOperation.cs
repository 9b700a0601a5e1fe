using System;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// The operations a step can run on the flow's dossier.
    /// </summary>
    [Serializable]
    public enum DossierOperation
    {
        Open,
        ReOpen,
        Close,
        Cancel,
        Delete
    }
}
