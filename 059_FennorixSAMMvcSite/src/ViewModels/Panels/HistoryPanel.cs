/*
 * Shows a log as a searchable, paged table under a titled header. The constructor adds only the
 * header group and name, so callers must then call AddTableProperty with the rows and a count
 * flag. That method builds the columns through CreateTableColumns, which ends by calling the
 * virtual CreateSpecificColumns so subclasses can add columns. The ModuleName override also names
 * the client function used for row attributes.
 */
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class HistoryPanel : SAMPanel
    {
        // The fields of a log row, as the table's columns name them.
        protected const string Title = ColumnNames.TimeStamp;
        /// <summary>
        /// MemberId and SecurityMemberType are literal names rather than ColumnNames entries.
        /// </summary>
        protected const string MemberId = "MemberId";
        protected const string MemberName = ColumnNames.MemberName;
        protected const string ActionName = ColumnNames.ActionName;
        protected const string Ip = ColumnNames.IpAddress;
        protected const string ValidLogEntry = ColumnNames.IsValidEntry;
        protected const string MacAddress = ColumnNames.MacAddress;
        protected const string SecurityMemberType = "SecurityMemberType";

        public override string ModuleName
        {
            get { return "HistoryPanel"; }
        }

        /// <summary>
        /// A log panel under its title.
        /// </summary>
        public HistoryPanel(string title)
        {
            // The table is not built here; subclasses call AddTableProperty after this runs, so
            // the name property always comes before the table.
            HeaderPropertyName = "Name";
            AddHeaderGroupName();
            AddNameProperty(title);
        }

        /// <summary>
        /// The counter restarts at 0 on each call, so the table gets position 0 and the optional
        /// warning gets 1. Pagination and search run on the client over the full list passed in.
        /// </summary>
        public void AddTableProperty(List<Dictionary<string, object>> dataList, bool isValidLogEntriesCount)
        {
            int assamblyIncrement = 0;

            var tableProperty = SAMPropertiesHelper.CreateTableProperty("Entries", string.Empty, null, assamblyIncrement++,
                    ItemScope.None, null, CreateTableColumns(), dataList);
            tableProperty.ClientPagination = true;
            // Built from the virtual ModuleName, so in LicenseHistoryPanel this becomes
            // "LicenseHistoryPanel.FormatTableRowAttributes".
            tableProperty.RowAttributes = this.ModuleName + ".FormatTableRowAttributes";
            tableProperty.ShowPagination = true;
            tableProperty.ShowSearch = true;
            tableProperty.SortName = "Date";
            tableProperty.SortOrder = "desc";
            tableProperty.StatusColumn = "IsValidEntry";
            tableProperty.ShowCheckBoxInHeader = false;
            Properties.Add(tableProperty);

            // When the flag is false, a red-styled text property carrying the IsValidEntriesCount
            // message is added below the table.
            if (!isValidLogEntriesCount)
            {
                var validLogEntriesCountProperty = PropertiesHelper.CreateProperty("IsValidEntriesCount", string.Empty, null, assamblyIncrement++, ItemScope.None, Resources.IsValidEntriesCount);
                validLogEntriesCountProperty.HtmlAttributes = new Dictionary<string, object> { { "class", "font-red" } };
                Properties.Add(validLogEntriesCountProperty);
            }
        }
        /// <summary>
        /// Base column order is validity action, member name, timestamp, then hidden IP, MAC,
        /// action name and validity columns. The timestamp column uses the same formatter for
        /// display and search, so searches match the shown text. Subclass columns are added last
        /// through the hook.
        /// </summary>
        private List<ColumnModel> CreateTableColumns()
        {
            var tableColumns = new List<ColumnModel>
                {
                     new ColumnModel
                     {
                        Field = ColumnNames.IsValidEntry,
                        Formatter = "getSecurityActionActivationFormatter",
                        SearchFormatter = true,
                        Sorter = "isValidEntrySorter",
                        Title = Qframework.Web.Mvc.Properties.Resources.Action
                     },
                     new ColumnModel(ColumnNames.MemberName, Qframework.Web.Mvc.Properties.Resources.UserName, "getStringFormatter"),
                    new ColumnModel
                    {
                        Checkbox = false,
                        Field = ColumnNames.TimeStamp,
                        Formatter = "convertLogTimeStampColumnFormatter",
                        Sorter = "timeStampSorter",
                        CustomSearch = "convertLogTimeStampColumnFormatter",
                        Sortable=true,
                        Title = Qframework.Web.Mvc.Properties.Resources.Date,
                    },
                    TablePropertyModel.CreateHiddenColumnModel(ColumnNames.IpAddress),
                    TablePropertyModel.CreateHiddenColumnModel(ColumnNames.MacAddress),
                    TablePropertyModel.CreateHiddenColumnModel(ColumnNames.ActionName),
                    TablePropertyModel.CreateHiddenColumnModel(ColumnNames.IsValidEntry),
                };

            CreateSpecificColumns(tableColumns);

            return tableColumns;
        }

        /// <summary>
        /// Hook that may insert or append columns into the list in place; the base adds none.
        /// </summary>
        protected virtual void CreateSpecificColumns(List<ColumnModel> tableColumns)
        {
        }
    }
}
