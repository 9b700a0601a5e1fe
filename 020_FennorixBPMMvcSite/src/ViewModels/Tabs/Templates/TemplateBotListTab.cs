/*
 * Shows a template's bots as a list table. GetTableColumns declares a state column, visible Name
 * and Description, and hidden fields. AddBotTable builds the table through CreateTable, fills
 * DataList with one dictionary per bot and adds the table to the form's Properties. Each
 * dictionary key matches a column Field, so a new column needs a matching entry in the conversion.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    using Models.SolutionTree;
    using Fennorix.BPM.Mvc.Properties;
    using Qframework.Common;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using System.Collections.Generic;
    using System.Linq;

    public partial class TemplateBotListTab : TabList
    {
        protected override List<ColumnModel> GetTableColumns()
        {
            List<ColumnModel> columnsModels = new List<ColumnModel>();
            columnsModels.Add(CreateStateColumn());
            columnsModels.Add(CreateHiddenColumnModel("ContainerId"));
            columnsModels.Add(new ColumnModel() { Field = "Name", Formatter = "NameFormatter", Sortable = true, Title = Qframework.Web.Mvc.Properties.Resources.Name });
            columnsModels.Add(new ColumnModel() { Field = "Description", Formatter = "NameFormatter", Sortable = true, Title = Qframework.Web.Mvc.Properties.Resources.Description });
            // Id is a regular column with Visible false rather than one made by
            // CreateHiddenColumnModel, so it keeps its formatter and title.
            columnsModels.Add(new ColumnModel() { Field = "Id", Formatter = "NameFormatter", Visible = false, Title = Resources.Id });
            columnsModels.Add(CreateHiddenColumnModel("ExecutableBy"));
            columnsModels.Add(CreateHiddenColumnModel("Parameters"));
            columnsModels.Add(CreateHiddenColumnModel("Scope"));
            columnsModels.Add(CreateHiddenColumnModel("Notification"));
            columnsModels.Add(CreateHiddenColumnModel("Timeout"));
            return columnsModels;
        }

        /// <summary>
        /// Copies the nine BotModel values into rows keyed like the column Fields, keeping the
        /// input order. A null list would fail at Select, which is why AddBotTable substitutes an
        /// empty one first.
        /// </summary>
        private List<Dictionary<string, object>> ConvertTemplateBotModelToDictionary(List<BotModel> botModels)
        {
            return botModels.Select(x => new Dictionary<string, object>
            {
                { "Id", x.Id },
                { "ContainerId", x.ContainerId },
                { "Name", x.Name },
                { "Description", x.Description },
                { "ExecutableBy", x.ExecutableBy },
                { "Parameters", x.Parameters },
                { "Scope", x.Scope },
                { "Notification", x.Notification },
                { "Timeout", x.Timeout },
            }).ToList<Dictionary<string, object>>();
        }

        private void AddBotTable(bool isReadonly, List<BotModel> bots)
        {
            // Table "Bots" with tab order 0, grouped under the ListGroupName constant that also
            // keys its row actions.
            var table = this.CreateTable("Bots", listGroupName, 0, isReadonly);
            // A null bot list becomes empty, giving a table with no rows.
            bots = bots ?? new List<BotModel>();
            table.DataList = this.ConvertTemplateBotModelToDictionary(bots);
            Properties.Add(table);
        }
    }
}
