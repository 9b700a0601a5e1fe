using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Security;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    /// <summary>
    /// An alert of a procedure path element: its timeout, the subject of its message and who is
    /// notified.
    /// </summary>
    [Serializable]
    public class ProcedureAlertMessage
    {
        public ProcedureAlertMessage()
        {
            // A new alert starts at the shortest timeout its editor allows.
            Timeout = 1;
            OtherAddressees = new List<SimpleSecurityMemberMessage>();
        }

        public ProcedureAlertMessage(Guid id, String name, Int32 timeout, Boolean useRunningDays, String subject,
            Boolean notifyAlertAddressees, Boolean notifyOwners, Boolean notifyActuators,
            List<SimpleSecurityMemberMessage> otherAddressees)
        {
            Id = id;
            Name = name;
            Timeout = timeout;
            UseRunningDays = useRunningDays;
            Subject = subject;
            NotifyAlertAddressees = notifyAlertAddressees;
            NotifyOwners = notifyOwners;
            NotifyActuators = notifyActuators;
            OtherAddressees = otherAddressees;
        }

        public Guid Id { get; set; }

        public String Name { get; set; }

        public Int32 Timeout { get; set; }

        public Boolean UseRunningDays { get; set; }

        public String Subject { get; set; }

        public Boolean NotifyAlertAddressees { get; set; }

        public Boolean NotifyOwners { get; set; }

        public Boolean NotifyActuators { get; set; }

        public List<SimpleSecurityMemberMessage> OtherAddressees { get; set; }
    }
}
