using System;
using System.Xml;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A connection of a version's graph: from a connector of one step to a connector of another.
    /// </summary>
    public class TemplateStepConnection
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid FromTemplateStepId { get; set; }

        public string FromTemplateStepConnectorId { get; set; }

        public Guid ToTemplateStepId { get; set; }

        public string ToTemplateStepConnectorId { get; set; }

        public bool IsDefault { get; set; }

        public bool IsError { get; set; }

        public bool IsTimeOut { get; set; }

        public bool IsAssociation { get; set; }

        /// <summary>
        /// Another name for Id, not a separate value.
        /// </summary>
        public Guid TemplateStepConnectionId { get { return Id; } }

        public XmlDocument GraphicConfigurationXml { get; set; }

        public TemplateStepConnection Copy(GuidCopyManager copyManager)
        {
            // A shallow clone, so GraphicConfigurationXml is the same XmlDocument as the
            // original's.
            var copy = (TemplateStepConnection)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            // The step endpoints are remapped, but the connector id strings are kept as they are.
            copy.FromTemplateStepId = copyManager.GetCopiedId(FromTemplateStepId);
            copy.ToTemplateStepId = copyManager.GetCopiedId(ToTemplateStepId);
            return copy;
        }
    }
}
