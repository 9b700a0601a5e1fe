/*
 * Terminate end event; it reuses EndEventConfiguration without changes.
 */
using System;

namespace Fennorix.Bpmn.Configuration.Events
{
    [Serializable]
    public class TerminateEndEventConfiguration : EndEventConfiguration
    {
    }
}
