using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.Common;
using Qframework.BackEnd.Messages;
using Qframework.Common.Exceptions;
using System;

namespace Welsato.BusinessLayer.Messages.Security
{
    /// <summary>
    /// A request for checking if the user has access to a specific dossier
    /// </summary>
    [Serializable]
    public class CanViewDossierRequest : BaseRequestWithSession, IDossierMessage
    {
        
        /// <summary>
        /// The viewmode check to use
        /// </summary>
        public DossierViewMode ViewMode { get; set; }

        /// <summary>
        /// Gets or sets the dossier identifier.
        /// </summary>
        /// <value>
        /// The dossier identifier.
        /// </value>
        public Guid DossierId { get; set; }
    }
}
