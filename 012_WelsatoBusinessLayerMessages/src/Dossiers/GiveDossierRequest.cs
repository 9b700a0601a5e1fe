/*
 * Extends DossierOperationRequest with a node id and a user id. Unlike EntrustDossierRequest,
 * neither carries XmlAttribute, so both serialize as child elements.
 */
using System;
using Welsato.BusinessLayer.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class GiveDossierRequest : DossierOperationRequest
    {

        private Guid nodeId;

        public Guid NodeId
        {
            get { return nodeId; }
            set { nodeId = value; }
        }
        private Guid userId;

        public Guid UserId
        {
            get { return userId; }
            set { userId = value; }
        }
    }
}
