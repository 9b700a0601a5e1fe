/*
 * Shows a query result as a single read-only table in a shell-view panel. The column list is taken
 * from the keys of the first row, the rows themselves become the table data, and the output
 * parameters become the panel's model object. Tables with more than three columns switch to a card
 * view with a fixed header.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.ComponentIntegration;
using Fennorix.BPM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    public class QueryResultPanel: BPMPanel
    {
        public QueryResultPanel(QueryResultModel model, IDictionary<string, string> outputParameters)
        {
            AllowSave = false;
            PanelType = PanelType.ShellView;
            ModelObject = outputParameters;

            AddHeaderGroupName();
            AddGroup(Constants.GroupName.GeneralInfo, 0, string.Empty, true, true, true, false);

            AddHeaderProperty(Resources.QueryResult, ItemScope.GeneralInfo);
            var table = BPMPropertiesHelper.CreateTableProperty(Constants.PropertyName.QueryResult, string.Empty, Constants.GroupName.GeneralInfo, 0, ItemScope.GeneralInfo);
            // Rows must be a List of string-to-object dictionaries: the cast throws for any other
            // type. No rows give no columns.
            table.Columns = CreateColumnsFromFirstRow((List<Dictionary<string, object>>)model.Rows);
            table.DataList = model.Rows;
            // For example, a first row with four keys gives four columns, so the table turns on
            // card view and drops mobile responsiveness.
            if (table.Columns.Count > 3)
            {
                table.CardView = true;
                table.MobileResponsive = false;
                table.ContainerCssClasses = "tableFixHeader";
            }

            Properties.Add(table);
        }

        public override string HeaderPropertyName => Constants.PropertyName.Name;
        public override string HeaderIconClass => "qfi_query_result";
        public override string ModuleName => Constants.ModuleName.Result;

        private List<ColumnModel> CreateColumnsFromFirstRow(List<Dictionary<string, object>> rows)
        {
            var first = rows.Take(1).SelectMany(r => r);
            // Columns follow the key order of the first row only, and keys found only in later
            // rows get no column. A key with three or more dots is hidden: "a.b.c.d" has 3 dots
            // and is hidden, while "a.b" uses the default formatter.
            return first.Select(p => new ColumnModel { Field = p.Key, Formatter = p.Key.Count(d => d == '.') < 3 ? BPMPropertiesHelper.FormatterDefault : BPMPropertiesHelper.Hidden, Title = p.Key }).ToList();
        }
    }
}
