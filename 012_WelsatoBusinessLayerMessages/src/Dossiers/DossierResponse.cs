using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// The reply of the Welsato service to a saved or edited dossier.
    /// </summary>
    [Serializable]
    public class DossierResponse
    {
        public Guid DossierId { get; set; }

        public long DossierCorrelativeId { get; set; }
    }
}
