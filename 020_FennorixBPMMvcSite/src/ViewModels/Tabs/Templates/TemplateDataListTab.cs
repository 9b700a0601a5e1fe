/*
 * Builds the view model for a tab that lists template data items. The constructor sets the module
 * name and tab type, then adds one table built from a TemplateDataModel list. Each model is
 * flattened into a string-keyed dictionary row. GetTableColumns declares nine fields, but each row
 * carries seventeen keys, so eight values travel in the row data with no column of their own.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public class TemplateDataListTab : TabList
    {
        public TemplateDataListTab(List<TemplateDataModel> data, System.Guid containerId, bool isReadonly, PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
            // Follows the same order as the other template tabs: set the module and tab type, then
            // add the table. isReadonly is passed into AddDataTable as its edit flag.
            ModuleName = "data";
            TabType = TabType.Data;
            AddDataTable(isReadonly, data);
        }

        /// <summary>
        /// Turns each model into a dictionary of seventeen entries and keeps the list order. The
        /// keys DefaultValue, DefaultValueForNewInstance, DefaultValues, ItemType, Label,
        /// Parameters, TabOrder and ToolTip have no matching column in GetTableColumns. They are
        /// carried in every row but never laid out as columns. No property goes through ToString()
        /// here; each is stored as it is, unlike in the data domain and event handler converters.
        /// </summary>
        private List<Dictionary<string, object>> ConvertTemplateDataToDictionaryData(List<TemplateDataModel> datas)
        {
            return datas.Select(model => new Dictionary<string, object>
            {
                {StringConstants.ContainerId, model.ContainerId},
                {StringConstants.DataDomainId, model.DataDomainId},
                {StringConstants.DataDomainName, model.DataDomainName},
                {StringConstants.DefaultValue, model.DefaultValue},
                {StringConstants.DefaultValueForNewInstance, model.DefaultValueForNewInstance},
                {StringConstants.DefaultValues, model.DefaultValues},
                {StringConstants.Description, model.Description},
                {StringConstants.GroupName, model.GroupName},
                {StringConstants.Id, model.Id},
                {StringConstants.IsArray, model.IsArray},
                {StringConstants.ItemType, model.ItemType},
                {StringConstants.Label, model.Label},
                {StringConstants.LineBlock, model.LineBlock},
                {StringConstants.Name, model.Name},
                {StringConstants.Parameters, model.Parameters},
                {StringConstants.TabOrder, model.TabOrder},
                {StringConstants.ToolTip, model.ToolTip},
            }).ToList();
        }

        /// <summary>
        /// The order is the state column, then three hidden identifiers (Id, ContainerId,
        /// DataDomainId), then Name, Description, IsArray, GroupName, LineBlock and DataDomainName.
        /// DataDomainId stays hidden, while DataDomainName is the visible column for the same
        /// domain.
        /// </summary>
        protected override List<ColumnModel> GetTableColumns()
        {
            var columns = new List<ColumnModel>();

            columns.Add(CreateStateColumn());
            columns.Add(CreateHiddenColumnModel(StringConstants.Id));
            columns.Add(CreateHiddenColumnModel(StringConstants.ContainerId));
            columns.Add(CreateHiddenColumnModel(StringConstants.DataDomainId));
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Name,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Name
            });
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Description,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Searchable = false,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Description,
                Visible = false
            });
            // IsArray is shown through a true/false select formatter. It is centered, not
            // searchable and hidden by default, like Description above it.
            columns.Add(new ColumnModel
            {
                Field = StringConstants.IsArray,
                Align = StringConstants.Center,
                Formatter = StringConstants.SelectTrueFalseFormatter,
                Searchable = false,
                Sortable = true,
                Title = Resources.Multivalued,
                Visible = false
            });
            columns.Add(new ColumnModel
            {
                Field = StringConstants.GroupName,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Group
            });
            columns.Add(new ColumnModel
            {
                Field = StringConstants.LineBlock,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Resources.Line
            });
            columns.Add(new ColumnModel
            {
                Field = StringConstants.DataDomainName,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Domain
            });
            return columns;
        }

        /// <summary>
        /// Creates the table under the Data key and adds it to Properties. A null list is first
        /// replaced with an empty one, because the converter's Select would throw
        /// ArgumentNullException on null.
        /// </summary>
        private void AddDataTable(bool isEditable, List<TemplateDataModel> datas)
        {
            var dataTable = CreateTable(StringConstants.Data, StringConstants.UpdateUrl, 0,
                isEditable);

            datas = datas ?? new List<TemplateDataModel>();
            dataTable.DataList = ConvertTemplateDataToDictionaryData(datas);

            Properties.Add(dataTable);
        }
    }
}
