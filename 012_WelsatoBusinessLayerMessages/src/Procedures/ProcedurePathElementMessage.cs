/*
 * Serializable data holder for one step of a procedure path. It carries node and data identifiers,
 * display texts, actuation limits and lists, alerts, a signature minimum and help settings, and
 * has no logic of its own.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class ProcedurePathElementMessage
    {
        public Guid NodeId { get; set; }

        public Guid DataId { get; set; }

        public string NodeName { get; set; }

        public string CitizenMessage { get; set; }

        public bool EnableEntrust { get; set; }

        public int MinActuations { get; set; }

        public int MaxActuations { get; set; }

        public bool RestrictActuations { get; set; }

        public List<Guid> AllowedActuations { get; set; }

        public List<Guid> RequiredActuations { get; set; }

        public List<ProcedureAlertMessage> Alerts { get; set; }

        public int MinSignatures { get; set; }

        /// <summary>
        /// Nullable, so "not set" can be carried apart from true and false.
        /// </summary>
        public bool? IsNotificationEnabled { get; set; }

        public string HelpText { get; set; }

        public bool DisplayHelpAutomatically { get; set; }
    }
}
