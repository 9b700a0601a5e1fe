using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateIntegrationListTab
    {
        /// <summary>
        /// The integrations of the container's working copy in one table.
        /// </summary>
        public TemplateIntegrationListTab(List<TemplateIntegrationModel> items, Guid containerId, bool isReadonly, PackageBaseModel packageBase = null)
            : base(containerId, isReadonly, packageBase)
        {
            // These are set in the body after the base constructor has run, so they replace any
            // values the base set.
            ModuleName = "integrations";
            TabType = TabType.Integration;
            // isReadonly goes both to the base and to the table.
            AddIntegrationTable(isReadonly, items);
        }
    }
}
