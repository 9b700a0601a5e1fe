using System;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported step: its class, parent container and its configuration, drawing and responses as XML
    /// text.</summary>
    [Serializable]
    public class TemplateStepMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid TemplateStepClassId { get; set; }
        /// <summary>
        /// Unset Guid fields here hold Guid.Empty, not null.
        /// </summary>
        public Guid ParentTemplateStepId { get; set; }
        public string ConfigurationXml { get; set; }
        public string GraphicConfigurationXml { get; set; }
        /// <summary>
        /// Responses default to an empty string, while the configuration and drawing XML stay null
        /// until set.
        /// </summary>
        public string ResponsesXml { get; set; } = string.Empty;
        public Fennorix.BusinessLayer.Messages.Templates.ScopeMessage Scope { get; set; }
        public Guid CustomFormId { get; set; }
        public Guid StageId { get; set; }
        public Guid ReferencedWorkletId { get; set; }
        public bool SendsNotifications { get; set; }
        public System.Collections.Generic.List<Guid> AddresseeRoles { get; set; } = new System.Collections.Generic.List<Guid>();
    }
}
