/*
 * Sets up a worklet table for a template tab. The table has no state column, its context menu is
 * turned off, and GetTableActions offers no item actions. Each row holds only ContainerId, Id,
 * Name and Description, and the first two are hidden columns.
 */
using System.Collections.Generic;
using System.Linq;

using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

using Fennorix.BPM.Mvc.Models.SolutionTree;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public partial class TemplateWorkletListTab : TabList
    {
        protected override List<ColumnModel> GetTableColumns()
        {
            var list = new List<ColumnModel>();
            // Unlike the other template tabs, no state column is added here, so the list begins
            // with the two hidden key fields.
            list.Add(CreateHiddenColumnModel("ContainerId"));
            list.Add(CreateHiddenColumnModel("Id"));

            list.Add(
                new ColumnModel
                {
                    Field = "Name",
                    Formatter = "formatInput",
                    Title = Qframework.Web.Mvc.Properties.Resources.Name
                });

            list.Add(
                new ColumnModel
                {
                    Field = "Description",
                    Formatter = "formatInput",
                    Title = Qframework.Web.Mvc.Properties.Resources.Description
                });

            return list;
        }

        private void CreateTemplateWorkletTable(bool isReadOnly, List<TemplateWorkletModel> worklets)
        {
            var table = CreateTable("TemplateWorkletTable", "Id,ContainerId", 0, isReadOnly);

            // Null is mapped to an empty list before CreateTemplateWorkletData, which calls Select
            // without a null check.
            worklets = worklets ?? new List<TemplateWorkletModel>();
            table.DataList = CreateTemplateWorkletData(worklets);
            // The context menu is disabled after the data is assigned and before the table is
            // added to Properties.
            table.WithContextMenu = false;
            Properties.Add(table);

        }

        private List<Dictionary<string, object>> CreateTemplateWorkletData(List<TemplateWorkletModel> worklets)
        {
            return worklets.Select(x => new Dictionary<string, object>()
            {
                { "ContainerId", x.ContainerId },
                { "Description", x.Description },
                { "Id", x.Id },
                { "Name", x.Name }
            }).ToList();
        }

        /// <summary>
        /// Returns an empty dictionary whatever isReadonly is, so the table gets no per-item
        /// actions even when the tab is editable.
        /// </summary>
        protected override Dictionary<string, Dictionary<string, ItemActionModel>> GetTableActions(bool isReadonly)
        {
            return new Dictionary<string, Dictionary<string, ItemActionModel>>();
        }

    }
}
