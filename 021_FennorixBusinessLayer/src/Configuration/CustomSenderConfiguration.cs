using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Configuration
{
    /// <summary>
    /// A tenant's own settings of a notification sender: its kind, whether it is on, and the
    /// kind's settings as text.
    /// </summary>
    public class CustomSenderConfiguration
    {
        public Guid Id { get; set; }

        public Guid SenderId { get; set; }

        public SenderType Type { get; set; }

        public bool Enabled { get; set; }

        public string Configuration { get; set; }
    }
}
