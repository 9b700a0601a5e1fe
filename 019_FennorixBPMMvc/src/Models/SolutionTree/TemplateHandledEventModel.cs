using System;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// A flow event a version handles, and the event handler that handles it.
    /// </summary>
    public class TemplateHandledEventModel
    {
        public Guid EventHandlerId { get; set; }

        public FlowEventType EventType { get; set; }
    }
}
