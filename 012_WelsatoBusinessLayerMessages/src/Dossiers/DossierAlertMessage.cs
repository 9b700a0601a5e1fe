using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Security;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// An alert set on a dossier, with the same settings as the procedure alert it comes from.
    /// </summary>
    [Serializable]
    public class DossierAlertMessage : ProcedureAlertMessage
    {
        public DossierAlertMessage()
        {
        }

        public DossierAlertMessage(Guid id, String name, Int32 timeout, Boolean useRunningDays, String subject,
            Boolean notifyAlertAddressees, Boolean notifyOwners, Boolean notifyActuators,
            List<SimpleSecurityMemberMessage> otherAddressees)
            : base(id, name, timeout, useRunningDays, subject, notifyAlertAddressees, notifyOwners, notifyActuators, otherAddressees)
        {
        }
    }
}
