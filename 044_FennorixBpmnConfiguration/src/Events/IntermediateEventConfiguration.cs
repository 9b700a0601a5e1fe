/*
 * Base for intermediate events, adding a stage id and a flag for resuming the previous stage.
 */
using System;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Events
{
    [Serializable]
    public class IntermediateEventConfiguration : StepConfigBase
    {
        public Guid StageId { get; set; }

        public bool ResumePreviousStage { get; set; }
    }
}
