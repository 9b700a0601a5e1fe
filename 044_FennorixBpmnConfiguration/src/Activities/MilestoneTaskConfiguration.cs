/*
 * Milestone step configuration; it adds no settings to StepConfigBase.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class MilestoneTaskConfiguration : StepConfigBase
    {
    }
}
