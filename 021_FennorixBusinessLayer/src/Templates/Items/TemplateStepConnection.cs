using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A connection of a version's graph: from a connector of one step to another step.
    /// </summary>
    public class TemplateStepConnection
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public Guid FromStepId { get; set; }

        public string FromConnector { get; set; }

        public Guid ToStepId { get; set; }

        public string ToConnector { get; set; }

        public bool IsDefault { get; set; }

        public bool IsError { get; set; }

        public bool IsTimeOut { get; set; }

        public bool IsAssociation { get; set; }

        public string GraphicConfiguration { get; set; }

        public TemplateStepConnection Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateStepConnection)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            copy.FromStepId = copyManager.GetCopiedId(FromStepId);
            copy.ToStepId = copyManager.GetCopiedId(ToStepId);
            return copy;
        }
    }
}
