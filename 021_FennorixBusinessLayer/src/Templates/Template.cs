using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Packages;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Templates
{
    /// <summary>
    /// A process template of the solution tree: its versions, the version in production and its
    /// stages.
    /// </summary>
    public class Template : PackageBase
    {
        private List<TemplateVersion> versions = new List<TemplateVersion>();
        private List<TemplateStage> stages = new List<TemplateStage>();

        public Template()
        {
        }

        public Template(Guid id)
        {
            Id = id;
        }

        public Template(Package container, Guid id) : this(id)
        {
            // The container is shared, not copied, so the copy belongs to the same package.
            Container = container;
        }

        public override Fennorix.Common.PackageType PackageType
        {
            get { return Fennorix.Common.PackageType.Template; }
        }

        public List<TemplateVersion> Versions { get { return versions; } set { versions = value; } }

        public List<TemplateStage> Stages { get { return stages; } set { stages = value; } }

        public Guid ProductionVersionId { get; set; }

        public bool NotifyErrorFlows { get; set; }

        public bool IsBpmn { get; set; }

        public bool IsAIGenerated { get; set; }

        public Guid StageCalendarId { get; set; }

        /// <summary>
        /// A copy of the template with its items, stages and versions under new ids.
        /// </summary>
        public Template Copy(GuidCopyManager copyManager)
        {
            // The first call passes null because the copy doesn't exist yet.
            var copy = new Template(Container, copyManager.GetCopiedId(Id, null))
            {
                ProductionVersionId = copyManager.GetCopiedId(ProductionVersionId),
                NotifyErrorFlows = NotifyErrorFlows,
                IsBpmn = IsBpmn,
                IsAIGenerated = IsAIGenerated,
                StageCalendarId = StageCalendarId,
            };
            // Called again with the finished copy. The id it returns is discarded, since the copy
            // already has its id.
            copyManager.GetCopiedId(Id, copy);
            CopyItemsTo(copy, copyManager);
            // Stages are copied before the versions.
            copy.Stages = stages.ConvertAll(s => s.Copy(copyManager));
            foreach (var version in versions)
            {
                var versionCopy = version.Copy(copyManager);
                // Each copied version points to the new template, not the original.
                versionCopy.Template = copy;
                copy.Versions.Add(versionCopy);
            }
            return copy;
        }
    }
}
