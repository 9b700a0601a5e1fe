/*
 * Asks to separate a list of dossiers from the dossier they were fused into. The fuser's id also
 * serves as DossierId, so the request is keyed by the fuser dossier.
 */
namespace Welsato.BusinessLayer.Messages.Dossiers
{
    using System;
    using System.Collections.Generic;
    using Qframework.BackEnd.Messages;
    using System.Xml.Serialization;

    [Serializable]
    public class DossierUnfuseRequest : BaseRequestWithSession,IDossierMessage
    {
        private Guid _DossierFuserId;
        private List<Guid> _DossiersToUnfuse;

        /// <summary>
        /// Parameterless constructor required by XmlSerializer to rebuild this type.
        /// </summary>
        public DossierUnfuseRequest()
        {
        }

        /// <summary>
        /// Stores the given list reference as it is, so later changes the caller makes to that list
        /// show up in this request.
        /// </summary>
        public DossierUnfuseRequest(Guid dossierFuserId, List<Guid> dossiersToUnfuse) : base()
        {
            this._DossierFuserId = dossierFuserId;
            this._DossiersToUnfuse = dossiersToUnfuse;
        }

        [XmlAttribute]
        public Guid DossierFuserId { get { return _DossierFuserId; } set { _DossierFuserId = value; } }
        [XmlAttribute]
        public List<Guid> DossiersToUnfuse { get { return _DossiersToUnfuse; } set { _DossiersToUnfuse = value; } }

        /// <summary>
        /// Read-only, so XmlSerializer skips it. It always returns the current DossierFuserId.
        /// </summary>
        public Guid DossierId { get { return DossierFuserId; } }
    }
}
