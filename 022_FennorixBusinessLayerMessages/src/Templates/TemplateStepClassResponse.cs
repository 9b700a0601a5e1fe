using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>The step classes a designer may place: each one's key and its design type.</summary>
    [Serializable]
    public class TemplateStepClassResponse
    {
        /// <summary>
        /// Starts as an empty list, not null, so a response with no step classes can be enumerated
        /// without a null check.
        /// </summary>
        public List<TemplateClass> StepClasses { get; set; } = new List<TemplateClass>();

        [Serializable]
        public class TemplateClass
        {
            public Guid TemplateStepClassId { get; set; }

            public string Name { get; set; }

            public string DesignTypeName { get; set; }

            public string AssemblyName { get; set; }

            public bool IsBpmn { get; set; }

            /// <summary>
            /// IsStart and IsEnd are separate flags, and nothing here keeps both from being set.
            /// </summary>
            public bool IsStart { get; set; }

            public bool IsEnd { get; set; }

            public bool IsUserInteractive { get; set; }

            public bool IsStageBound { get; set; }
        }
    }
}
