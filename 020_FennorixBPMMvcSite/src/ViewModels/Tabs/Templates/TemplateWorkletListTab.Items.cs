using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateWorkletListTab
    {
        /// <summary>
        /// The worklets of the container's working copy in one table.
        /// </summary>
        public TemplateWorkletListTab(List<TemplateWorkletModel> items, Guid containerId, bool isReadonly, PackageBaseModel packageBase = null)
            : base(containerId, isReadonly, packageBase)
        {
            // These are set in the body after the base constructor has run, so they replace any
            // values the base set.
            ModuleName = "worklets";
            TabType = TabType.Worklet;
            // isReadonly goes both to the base and to the table.
            CreateTemplateWorkletTable(isReadonly, items);
        }
    }
}
