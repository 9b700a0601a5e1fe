/*
 * Timed actions come from a getter-only list property.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.Steps.Configuration.Interfaces
{
    public interface ITimedStepConfig
    {
        List<TimedActionInfo> TimedActions { get; }
    }
}
