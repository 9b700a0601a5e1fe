/*
 * Configuration for a data object reference shape; it adds no settings to StepConfigBase.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Artifacts
{
    [Serializable]
    public class DataObjectReferenceConfiguration : StepConfigBase
    {
    }
}
