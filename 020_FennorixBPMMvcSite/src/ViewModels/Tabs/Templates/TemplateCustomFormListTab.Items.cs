using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateCustomFormListTab
    {
        /// <summary>
        /// The custom forms of the container's working copy in one table.
        /// </summary>
        public TemplateCustomFormListTab(List<TemplateCustomFormModel> items, Guid containerId, bool isReadonly, PackageBaseModel packageBase = null)
            : base(containerId, isReadonly, packageBase)
        {
            ModuleName = "customForms";
            TabType = TabType.CustomForm;
            AddCustomFormTable(isReadonly, items);
        }
    }
}
