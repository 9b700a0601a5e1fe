/*
 * Timer intermediate event, adding a calendar id and a TimeInfo value to the stage settings it
 * inherits.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Events
{
    [Serializable]
    public class TimerIntermediateEventConfiguration : IntermediateEventConfiguration
    {
        public Guid CalendarId { get; set; }
        public TimeInfo TimeInfo { get; set; }
    }
}
