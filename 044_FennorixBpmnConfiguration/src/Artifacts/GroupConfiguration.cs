/*
 * Configuration for a group shape; it adds no settings to StepConfigBase.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Artifacts
{
    [Serializable]
    public class GroupConfiguration : StepConfigBase
    {
    }
}
