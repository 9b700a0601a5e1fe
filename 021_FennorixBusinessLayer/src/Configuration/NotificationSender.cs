using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// A sender a tenant sends its notifications through (mail, SMS...), with its configuration
    /// as JSON.
    /// </summary>
    public class NotificationSender
    {
        public Guid Id { get; set; }

        public Guid TenantId { get; set; }

        public string Name { get; set; }

        public SenderType Type { get; set; }

        public bool Enabled { get; set; }

        public string Configuration { get; set; }
    }
}
