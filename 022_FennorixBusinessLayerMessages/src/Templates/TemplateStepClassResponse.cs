using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Models;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// The step classes a template can use.
    /// </summary>
    [Serializable]
    public class TemplateStepClassResponse
    {
        public List<TemplateClass> TemplateClasses { get; set; } = new List<TemplateClass>();

        /// <summary>
        /// A step class: the assembly and types that design and run it, and what kind of step it is.
        /// </summary>
        [Serializable]
        public class TemplateClass : IAssemblyInfo
        {
            public Guid TemplateStepClassId { get; set; }

            public string FriendlyName { get; set; }

            public string AssemblyName { get; set; }

            public string AssemblyVersion { get; set; }

            public string DesignTypeName { get; set; }

            public string RunTimeTypeName { get; set; }

            public bool IsStart { get; set; }

            public bool IsEnd { get; set; }

            public bool IsUserInteractive { get; set; }

            public bool IsStageBound { get; set; }
        }
    }
}
