using System;
using System.Collections.Generic;

namespace Welsato.Steps.Configuration
{
    /// <summary>
    /// An alert of a dossier path node, raised after its time-out.
    /// </summary>
    [Serializable]
    public class AlertConfiguration
    {
        public string Name { get; set; }

        public int Timeout { get; set; }

        public bool UseRunningDays { get; set; }

        public string Subject { get; set; }

        public bool NotifyAlertAddressees { get; set; }

        public bool NotifyOwners { get; set; }

        public bool NotifyActuators { get; set; }

        public List<Guid> OtherAddressees { get; set; } = new List<Guid>();
    }
}
