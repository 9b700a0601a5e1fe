/*
 * End event configuration; it adds no settings to StepConfigBase.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Events
{
    [Serializable]
    public class EndEventConfiguration : StepConfigBase
    {
    }
}
