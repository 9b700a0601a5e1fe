/*
 * Signal-throwing intermediate event; it adds nothing to IntermediateEventConfiguration.
 */
using System;

namespace Fennorix.Bpmn.Configuration.Events
{
    [Serializable]
    public class ThrowSignalIntermediateEventConfiguration : IntermediateEventConfiguration
    {
    }
}
