using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateParameterListTab
    {
        /// <summary>
        /// The parameters of the container's working copy in one table.
        /// </summary>
        public TemplateParameterListTab(List<TemplateParameterModel> items, Guid containerId, bool isReadonly, PackageBaseModel packageBase = null)
            : base(containerId, isReadonly, packageBase)
        {
            // These are set in the body after the base constructor has run, so they replace any
            // values the base set.
            ModuleName = "parameters";
            TabType = TabType.Parameter;
            // isReadonly goes both to the base and to the table.
            CreateTemplateParameterTable(isReadonly, items);
        }
    }
}
