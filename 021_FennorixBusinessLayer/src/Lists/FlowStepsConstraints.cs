/*
 * Carries flow-step filter settings: a step type, optional parent and stage Guids, and two flags.
 */
using Fennorix.Common;
using System;

namespace Fennorix.BusinessLayer.Lists
{
    public class FlowStepsConstraints
    {
        public StepType StepType { get; set; }

        /// <summary>
        /// Nullable Guids here default to null and the bools to false until set.
        /// </summary>
        public Guid? ParentTemplateStepId { get; set; }

        public bool FilterByParentStep { get; set; }

        public Guid? ParentFlowStepId { get; set; }

        public bool FilterByParentWorklet { get; set; }

        public Guid? FlowStageId { get; set; }
    }
}
