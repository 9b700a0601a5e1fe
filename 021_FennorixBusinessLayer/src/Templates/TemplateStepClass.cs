using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A run-time class a template step is made of (the catalog template_step_class).
    /// </summary>
    public class TemplateStepClass
    {
        /// <summary>
        /// The BPMN end event's class, under the designer's id.
        /// </summary>
        public static readonly Guid EndEventClassId = new Guid("da487400-7393-4892-a6fb-27e605333473");

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string AssemblyName { get; set; }

        public string DesignTypeName { get; set; }
    }
}
