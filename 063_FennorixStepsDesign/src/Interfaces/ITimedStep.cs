using System.Collections.Generic;
using Fennorix.Steps.Configuration;

namespace Fennorix.Steps.Design.Interfaces
{
    /// <summary>A step with timed actions (alerts, reminders, timeouts).</summary>
    public interface ITimedStep
    {
        List<TimedActionInfo> TimedActions { get; }
    }
}
