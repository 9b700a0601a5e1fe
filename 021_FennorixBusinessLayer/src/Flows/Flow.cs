using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A started flow: what the statistics read of it.
    /// </summary>
    public class Flow
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public FlowStatus Status { get; set; }

        public DateTime TimeStarted { get; set; }

        public DateTime? TimeEnded { get; set; }
    }
}
