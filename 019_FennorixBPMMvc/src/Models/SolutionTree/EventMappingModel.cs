using System;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    /// <summary>
    /// An event handler a step runs on one of its events.
    /// </summary>
    public class EventMappingModel
    {
        public Guid EventHandlerId { get; set; }
        public EventType EventType { get; set; }
    }
}
