/*
 * Holds the data returned for a dossier ticket, extending DossierMessage with organization,
 * initial node, starter user, citizen site URL, the dossier id as text and attached physical
 * files. It is a plain property bag with no logic. Under XmlSerializer, InitialNodeId and
 * StarterUserId are written as attributes and the other members as child elements.
 */
using Welsato.BusinessLayer.Messages;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class DossierTicketResponse : DossierMessage
    {
        private String _organizationName;
        private Guid _initialNodeId;
        private String _initialNodeName;
        private String _starterUserName;
        private String _citizenSiteUrl;
        private Guid _starterUserId;
        /// <summary>
        /// Starts as an empty list, so callers can add files without a null check. The setter can
        /// still replace it with any list, including null.
        /// </summary>
        private List<PhysicalFileMessage> _physicalFiles = new List<PhysicalFileMessage>();
        private string _dossierIdText;

        public DossierTicketResponse() : base()
        { }

        public List<PhysicalFileMessage> PhysicalFiles { get { return _physicalFiles; } set { _physicalFiles = value; } }
        public String DossierIdText { get { return _dossierIdText; } set { _dossierIdText = value; } }
        public String OrganizationName { get { return _organizationName; } set { _organizationName = value; } }
        /// <summary>
        /// An unset Guid is serialized as Guid.Empty rather than being left out.
        /// </summary>
        [XmlAttribute]
        public Guid InitialNodeId { get { return _initialNodeId; } set { _initialNodeId = value; } }
        public String InitialNodeName { get { return _initialNodeName; } set { _initialNodeName = value; } }

        [XmlAttribute]
        public Guid StarterUserId { get { return _starterUserId; } set { _starterUserId = value; } }
        public String StarterUserName { get { return _starterUserName; } set { _starterUserName = value; } }
        public String CitizenSiteUrl { get { return _citizenSiteUrl; } set { _citizenSiteUrl = value; } }
    }
}
