using System;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A step of a version's graph: its step class, its configuration, drawing, responses and scope
    /// as XML.
    /// </summary>
    public class TemplateStep : TemplateStepBase
    {
        public Guid TemplateStepClassId { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Configuration { get; set; }

        public string GraphicConfiguration { get; set; }

        public string Responses { get; set; }

        public string Scope { get; set; }

        public Guid ParentStepId { get; set; }

        public Guid StageId { get; set; }

        public Guid ReferencedWorkletId { get; set; }

        public Guid CustomFormId { get; set; }

        public TemplateStep Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateStep)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            copy.ParentStepId = copyManager.GetCopiedId(ParentStepId);
            copy.StageId = copyManager.GetCopiedId(StageId);
            copy.CustomFormId = copyManager.GetCopiedId(CustomFormId);
            return copy;
        }
    }
}
