/*
 * Carries a dossier's alert settings with the session data of BaseRequestWithSession. Both alert
 * lists stay null until assigned.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Welsato.BusinessLayer.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class DossierTimeoutInfoMessage : BaseRequestWithSession,IDossierMessage
    {
        [XmlAttribute]
        public Guid DossierId   { get; set; }
        /// <summary>
        /// Written as an XML attribute, like DossierId.
        /// </summary>
        [XmlAttribute]
        public Boolean SendsNotifications { get; set; }
        public List<DossierAlertMessage> ProcedureAlerts  { get; set; }
        public List<DossierAlertMessage> DossierAlerts { get; set; }
        

    }
}
