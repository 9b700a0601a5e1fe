using System;

namespace Fennorix.BusinessLayer.Messages.Security
{
    /// <summary>
    /// The state of the back-end service as its caller sees it.
    /// </summary>
    [Serializable]
    public class ServiceStatusMessage
    {
        public bool IsAvailable { get; set; }

        public string Version { get; set; }

        public DateTime ServerTimeUtc { get; set; }

        public Guid TenantId { get; set; }
    }
}
