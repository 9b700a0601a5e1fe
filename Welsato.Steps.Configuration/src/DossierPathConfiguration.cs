using System;
using System.Collections.Generic;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// A node of the path a dossier follows: the organization node (or the flow data holding nodes) and what it asks of its actuators.
    /// </summary>
    [Serializable]
    public class DossierPathConfiguration
    {
        public Guid NodeId { get; set; }

        public Guid DataId { get; set; }

        public string CitizenMessage { get; set; }

        public bool EnableEntrust { get; set; }

        public int MinSignatures { get; set; }

        public int MinActuations { get; set; }

        public int MaxActuations { get; set; }

        public bool? IsNotificationEnabled { get; set; }

        public bool RestrictActuations { get; set; }

        public List<Guid> AllowedActuations { get; set; } = new List<Guid>();

        public List<Guid> RequiredActuations { get; set; } = new List<Guid>();

        public List<AlertConfiguration> Alerts { get; set; } = new List<AlertConfiguration>();

        public string HelpText { get; set; }

        public bool DisplayHelpAutomatically { get; set; }
    }
}
