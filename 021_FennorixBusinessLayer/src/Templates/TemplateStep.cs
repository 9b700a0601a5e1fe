using System;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A step of a template version (packages area; only what the flow run time reads): its class
    /// (the assembly-qualified name of the run-time step) and its configuration, stored as XML.
    /// </summary>
    public class TemplateStep
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid TemplateStepClassId { get; set; }

        public string StepClass { get; set; }

        public string Configuration { get; set; }

        public TemplateStep ParentStep { get; set; }

        /// <summary>
        /// The template roles a user step is addressed to.
        /// </summary>
        public System.Collections.Generic.List<Guid> AddresseeRoles { get; set; } = new System.Collections.Generic.List<Guid>();
    }
}
