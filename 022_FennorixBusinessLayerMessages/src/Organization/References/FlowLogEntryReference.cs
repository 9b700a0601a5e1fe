/*
 * Serializable data holder that pairs a FlowResponse with a FlowLogEntryResponse; both are null
 * until set.
 */
namespace Fennorix.BusinessLayer.Messages.Organization.References
{
    using System;

    using Fennorix.BusinessLayer.Messages.Flows;

    [Serializable]
    public class FlowLogEntryReference
    {
        public FlowResponse Flow { get; set; } 

        public FlowLogEntryResponse FlowLogEntry { get; set; }
    }
}
