/*
 * Builds the view model for a tab that lists data domains. The constructor sets the module name
 * and tab type, then turns the given DataDomainModel list into one table and adds it to
 * Properties. Each row of that table is a string-keyed dictionary. GetTableColumns declares the
 * table's columns, and each key the converter writes matches one column Field. Keep the row shape
 * and the column list in step when either one changes.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public class TemplateDataDomainListTab : TabList
    {
        public TemplateDataDomainListTab(List<DataDomainModel> dataDomains, System.Guid containerId, bool isReadonly, PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
            ModuleName = "dataDomains";
            TabType = TabType.Domain;
            // The constructor's isReadonly value is passed straight through as
            // AddDataDomainTable's edit flag. A null list is accepted and gives an empty table.
            AddDataDomainTable(isReadonly, dataDomains);
        }

        /// <summary>
        /// The order is the state column and four hidden fields, then the visible columns, then
        /// three hidden limit fields. Each hidden column's Field matches a key the converter
        /// writes, so those values stay in every row without being shown.
        /// </summary>
        protected override List<ColumnModel> GetTableColumns()
        {
            var columns = new List<ColumnModel>();

            columns.Add(CreateStateColumn());
            columns.Add(CreateHiddenColumnModel(StringConstants.Id));
            columns.Add(CreateHiddenColumnModel(StringConstants.ContainerId));
            columns.Add(CreateHiddenColumnModel(StringConstants.DataSourceConfiguration));
            columns.Add(CreateHiddenColumnModel(StringConstants.DataSourceConfigXml));

            // The Type column is centered, sized by the Sixty width constant, sortable and left
            // out of search. A dedicated formatter renders it from the string written under
            // DataType.
            columns.Add(new ColumnModel
            {
                Align = StringConstants.Center,
                Field = StringConstants.DataType,
                Formatter = StringConstants.DataTypeColumnFormatter,
                Searchable = false,
                Sortable = true,
                Title = Resources.Type,
                Width = StringConstants.Sixty
            });

            columns.Add(new ColumnModel
            {
                Field = StringConstants.Name,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Name
            });

            // Description is in the row data but starts hidden (Visible = false) and is not
            // searchable.
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Description,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Searchable = false,
                Sortable = true,
                Title = Qframework.Web.Mvc.Properties.Resources.Description,
                Visible = false
            });
            
            // ControlType and DataSourceType both use the select formatter with SearchFormatter
            // on, and they sort through the IntegerEnumerableSorter constant.
            columns.Add(new ColumnModel
            {
                Field = StringConstants.ControlType,
                Formatter = StringConstants.SelectFormatter,
                SearchFormatter = true,
                Sortable = true,
                Sorter = StringConstants.IntegerEnumerableSorter,
                Title = Resources.Control
            });
            
            columns.Add(new ColumnModel
            {
                Field = StringConstants.DataSourceType,
                Formatter = StringConstants.SelectFormatter,
                SearchFormatter = true,
                Sortable = true,
                Sorter = StringConstants.IntegerEnumerableSorter,
                Title = Resources.Source
            });

            columns.Add(CreateHiddenColumnModel(StringConstants.MaxLength));
            columns.Add(CreateHiddenColumnModel(StringConstants.MaxValue));
            columns.Add(CreateHiddenColumnModel(StringConstants.MinValue));

            return columns;
        }

        /// <summary>
        /// Creates the table under the DataDomains key with the update URL constant, fills its rows
        /// and adds it to Properties. The null check must come first, because Select in the
        /// converter throws ArgumentNullException on a null list. With the check in place, null and
        /// empty input both give an empty DataList.
        /// </summary>
        private void AddDataDomainTable(bool isEditable, List<DataDomainModel> dataDomainModels)
        {
            var dataDomainTable = CreateTable(StringConstants.DataDomains, StringConstants.UpdateUrl, 0,
                isEditable);

            dataDomainModels = dataDomainModels ?? new List<DataDomainModel>();
            dataDomainTable.DataList = ConvertDataDomainModelsToDictionaryData(dataDomainModels);

            Properties.Add(dataDomainTable);
        }

        /// <summary>
        /// Projects each model into a 12-entry dictionary, one entry for each column Field in
        /// GetTableColumns, and keeps the input order. DataType, ControlType and DataSourceType are
        /// stored through ToString(), so the row holds their text form rather than the typed value.
        /// ConfigurationXml is stored under the DataSourceConfigXml key, so the key name differs
        /// from the property name.
        /// </summary>
        private List<Dictionary<string, object>> ConvertDataDomainModelsToDictionaryData(List<DataDomainModel> dataDomains)
        {
            return dataDomains.Select(dataDomainModel => new Dictionary<string, object>
            {
                {StringConstants.Id, dataDomainModel.Id},
                {StringConstants.ContainerId, dataDomainModel.ContainerId},
                {StringConstants.DataType, dataDomainModel.DataType.ToString()},
                {StringConstants.Name, dataDomainModel.Name},
                {StringConstants.Description, dataDomainModel.Description},
                {StringConstants.ControlType, dataDomainModel.ControlType.ToString()},
                {StringConstants.DataSourceType, dataDomainModel.DataSourceType.ToString()},
                {StringConstants.DataSourceConfiguration, dataDomainModel.DataSourceConfiguration},
                {StringConstants.DataSourceConfigXml, dataDomainModel.ConfigurationXml},
                {StringConstants.MaxLength, dataDomainModel.MaxLength},
                {StringConstants.MaxValue, dataDomainModel.MaxValue},
                {StringConstants.MinValue, dataDomainModel.MinValue}
            }).ToList();
        }
    }
}
