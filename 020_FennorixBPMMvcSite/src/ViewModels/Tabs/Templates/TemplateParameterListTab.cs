/*
 * Turns a list of template parameter models into a table for a tab. CreateTemplateParameterTable
 * asks the base class for a table, fills it with rows from CreateTemplateParameterData, sets its
 * display options and adds it to Properties. GetTableColumns supplies the column layout. Each row
 * is a dictionary whose keys must match the Field names of the columns, so renaming a key on one
 * side needs the same rename on the other.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Qframework.Web.Mvc.Models.CustomProperties;

using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    /// <summary>
    /// Tabpage showing list of template parameters
    /// </summary>
    public partial class TemplateParameterListTab : TabList
    {
        private void CreateTemplateParameterTable(bool isReadOnly, List<TemplateParameterModel> list)
        {
            // The second argument names the Id and ContainerId fields, and
            // CreateTemplateParameterData puts both into every row.
            var table = CreateTable("TemplateParameterTable", "Id,ContainerId", 0, isReadOnly);

            table.DataList = CreateTemplateParameterData(list);

            // ClientPagination and ShowPagination are set independently: the first is true and the
            // second false.
            table.ClientPagination = true;
            table.ShowToggle = false;
            table.ShowRefresh = false;
            table.ShowHeader = true;
            table.MobileResponsive = true;
            table.MinWidth = 500;
            table.ShowPagination = false;

            // Clicking a row selects it, and UniqueId points at the Id field, so rows are told
            // apart by their parameter Id.
            table.ClickToSelect = true;
            table.UniqueId = "Id";
            Properties.Add(table);
        }

        protected override List<ColumnModel> GetTableColumns()
        {
            var list = new List<ColumnModel>();

            list.Add(CreateStateColumn());
            list.Add(CreateHiddenColumnModel("Id"));
            list.Add(
                new ColumnModel
                {
                    Field = "Name",
                    Formatter = "formatInput",
                    Sortable = true,
                    Title = Qframework.Web.Mvc.Properties.Resources.Name
                });

            list.Add(
                new ColumnModel
                {
                    Field = "Description",
                    Formatter = "formatInput",
                    Sortable = true,
                    Title = Qframework.Web.Mvc.Properties.Resources.Description
                });

            // ParameterType reaches the row as the ToString() text of the model value and is
            // ordered with enumSorter rather than the default sorting.
            list.Add(
                new ColumnModel
                {
                    Field = "ParameterType",
                    Formatter = "StringBuilderStatusFormatter",
                    Sortable = true,
                    SearchFormatter = true,
                    Sorter = "enumSorter",
                    Title = Resources.Type
                });

            // These hidden columns keep ContainerId, IsReadOnly, ValueXml and
            // TemplateParameterProperties in each row without showing them, so only Name,
            // Description and ParameterType are visible.
            list.Add(CreateHiddenColumnModel("ContainerId"));
            list.Add(CreateHiddenColumnModel("IsReadOnly"));
            list.Add(CreateHiddenColumnModel("ValueXml"));
            list.Add(CreateHiddenColumnModel("TemplateParameterProperties"));

            return list;
        }

        private List<Dictionary<string, object>> CreateTemplateParameterData(List<TemplateParameterModel> parameters)
        {
            // A null list gives an empty table instead of a NullReferenceException from Select.
            parameters = parameters ?? new List<TemplateParameterModel>();

            // Each parameter becomes one row. ParameterType is stored as its string form, while
            // the other values are stored as they come from the model.
            return parameters.Select(
                x => new Dictionary<string, object>
                {
                    { "ContainerId", x.ContainerId },
                    { "Description", x.Description },
                    { "Id", x.Id },
                    { "Name", x.Name },
                    { "ParameterType", x.ParameterType.ToString() },
                    { "IsReadOnly", x.IsReadOnly },
                    { "ValueXml", x.ValueXml },
                    { "TemplateParameterProperties", x.TemplateParameterProperties }
                }).ToList();
        }
    }
}
