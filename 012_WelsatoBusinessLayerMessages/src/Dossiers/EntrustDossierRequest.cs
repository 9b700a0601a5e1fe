/*
 * Extends DossierOperationRequest with a node id and a user id, both written as XML attributes.
 */
using System;
using System.Xml.Serialization;
using Welsato.BusinessLayer.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class EntrustDossierRequest : DossierOperationRequest
    {

        [XmlAttribute]
        public Guid NodeId
        { get; set; }

        [XmlAttribute]
        public Guid UserId
        { get; set; }

    }
}
