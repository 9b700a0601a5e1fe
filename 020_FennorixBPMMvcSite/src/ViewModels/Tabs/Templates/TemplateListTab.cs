using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Helpers;
using Fennorix.Common;
using System;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    /// <summary>
    /// Defines the properties and methods for presenting and working with a tab containing
    /// a list of templates or versions of templates.
    /// </summary>
    public abstract class TemplateListTab : TabList
    {
        /// <summary>
        /// Defines which source the tab is bound to. This value propagates the information to
        /// descendants of the tab
        /// </summary>
        public PackageType PackageType { get; set; }
        public string Title { get; set; }
        public string Subtitle { get; set; }
        public string ChangeSourceToTemplateLabel { get; set; }
        public string ChangeSourceToVersionLabel { get; set; }

        public TemplateListTab(Guid containerId, bool isReadonly, PackageType packageType)
            : base(containerId, isReadonly)
        {
            Initialize(packageType);
        }

        /// <summary>
        /// Picks the package type from the runtime type of packageBase; anything that is neither a
        /// template nor a template version is treated as a package.
        /// </summary>
        public TemplateListTab(Guid containerId, bool isReadonly, PackageBaseModel packageBase)
            : base(containerId, isReadonly, packageBase)
        {
            if (packageBase is TemplateModel)
            {
                Initialize(PackageType.Template);
            }
            else if (packageBase is TemplateVersionModel)
            {
                Initialize(PackageType.Version);
            }
            else
            {
                Initialize(PackageType.Package);
            }
        }

        /// <summary>
        /// Title and both change-source labels depend only on TabType, so they are filled before
        /// PackageType is assigned; only the subtitle uses the packageType argument.
        /// </summary>
        private void Initialize(PackageType packageType)
        {
            Title = TemplateTabListHelper.GetTitle(TabType);
            Subtitle = TemplateTabListHelper.GetDescription(TabType, packageType);
            // Both labels are computed whatever the current source is, so the view can offer a
            // switch to either one.
            ChangeSourceToTemplateLabel = TemplateTabListHelper.GetDescription(TabType, PackageType.Template);
            ChangeSourceToVersionLabel = TemplateTabListHelper.GetDescription(TabType, PackageType.Version);
            PackageType = packageType;
        }
    }
}
