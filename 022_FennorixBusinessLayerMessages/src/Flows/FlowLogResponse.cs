using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The log of a flow: who did what on it, and when.
    /// </summary>
    [Serializable]
    public class FlowLogResponse
    {
        public List<FlowLogEntryResponse> Entries { get; set; } = new List<FlowLogEntryResponse>();
    }
}
