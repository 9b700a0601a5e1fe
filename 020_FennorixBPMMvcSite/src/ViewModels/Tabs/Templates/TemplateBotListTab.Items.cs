using System;
using System.Collections.Generic;
using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateBotListTab
    {
        /// <summary>
        /// The bots of the container's working copy in one table.
        /// </summary>
        public TemplateBotListTab(List<BotModel> items, Guid containerId, bool isReadonly, PackageBaseModel packageBase = null)
            : base(containerId, isReadonly, packageBase)
        {
            ModuleName = "bots";
            TabType = TabType.Bot;
            AddBotTable(isReadonly, items);
        }
    }
}
