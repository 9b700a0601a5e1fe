using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Templates.Items;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A step of a version's graph: its step class (the assembly-qualified name of the run-time step),
    /// its configuration, drawing, responses and scope as XML.
    /// </summary>
    public class TemplateStep : TemplateStepBase
    {
        public Guid TemplateStepClassId { get; set; }

        public string StepClass { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Configuration { get; set; }

        public string GraphicConfiguration { get; set; }

        public string Responses { get; set; }

        public string Scope { get; set; }

        public Guid ParentStepId { get; set; }

        /// <summary>
        /// The container step (sub-process, worklet) the step stands in, as the run time reads it.
        /// </summary>
        public TemplateStep ParentStep { get; set; }

        public Guid StageId { get; set; }

        public Guid ReferencedWorkletId { get; set; }

        public Guid CustomFormId { get; set; }

        /// <summary>
        /// The custom form of <see cref="CustomFormId"/>; null when the step has none.
        /// </summary>
        public CustomForm CustomForm
        {
            get { return CustomFormId == Guid.Empty ? null : new CustomForm(CustomFormId); }
            set { CustomFormId = value == null ? Guid.Empty : value.Id; }
        }

        /// <summary>
        /// The step's <see cref="Scope"/> XML read as a scope.
        /// </summary>
        public TemplateInteractionScope TemplateStepScope
        {
            get { return new TemplateInteractionScope(Scope); }
        }

        public string HelpText { get; set; }

        public bool RequiresSignature { get; set; }

        public bool SendsNotifications { get; set; }

        public Guid TaskManagerId { get; set; }

        public Guid AlternativeAddresseeId { get; set; }

        /// <summary>
        /// The template roles a user step is addressed to.
        /// </summary>
        public List<Guid> AddresseeRoles { get; set; } = new List<Guid>();

        public TemplateStep Copy(GuidCopyManager copyManager)
        {
            var copy = (TemplateStep)MemberwiseClone();
            copy.Id = copyManager.GetCopiedId(Id, copy);
            copy.ParentStepId = copyManager.GetCopiedId(ParentStepId);
            copy.StageId = copyManager.GetCopiedId(StageId);
            copy.CustomFormId = copyManager.GetCopiedId(CustomFormId);
            copy.ReferencedWorkletId = copyManager.GetCopiedId(ReferencedWorkletId);
            copy.AddresseeRoles = AddresseeRoles.ConvertAll(copyManager.GetCopiedId);
            return copy;
        }
    }
}
