using System;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>An exported connection, from a connector of one step to a connector of another, with its drawing as
    /// XML text.</summary>
    [Serializable]
    public class TemplateStepConnectionMessage
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public Guid FromTemplateStepId { get; set; }
        public string FromTemplateStepConnectorId { get; set; }
        public Guid ToTemplateStepId { get; set; }
        public string ToTemplateStepConnectorId { get; set; }
        public bool IsAssociation { get; set; }
        public bool IsDefault { get; set; }
        public bool IsError { get; set; }
        public string GraphicConfigurationXml { get; set; }
    }
}
