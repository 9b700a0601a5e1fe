using System;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Validity window for a work queue; ValidFrom and ValidTo are nullable so either end can be
    /// left open.
    /// </summary>
    public class WorkQueueConfigurationMessage
    {
        public bool DefinesValidity { get; set; }
        public DateTime? ValidFrom { get; set; }
        public DateTime? ValidTo { get; set; }

    }
}
