/*
 * Builds the licence log panel from a LicenseLogEntriesModel. The constructor turns each log entry
 * into a row dictionary and hands the rows and the count flag to HistoryPanel.AddTableProperty.
 * Through the column hook it inserts a licence-id column into the inherited column list.
 */
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Properties;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class LicenseHistoryPanel : HistoryPanel
    {
        public override string ModuleName
        {
            get { return "LicenseHistoryPanel"; }
        }
        /// <summary>
        /// Timestamps are sent as fixed "yyyy/MM/dd HH:mm:ss" strings, e.g. 2020/03/05 14:07:09;
        /// the client formatter and sorter parse this form. Keys must match the column Fields.
        /// </summary>
        /// <summary>
        /// The log of every licence.
        /// </summary>
        public LicenseHistoryPanel(LicenseLogEntriesModel licensesLog) : base(Fennorix.SAM.Mvc.Site.Properties.Resources.LicensesHistory)
        {
            // Runs after the base constructor, so the header and name are already in place when
            // the table and optional warning are added.
            AddTableProperty(CreateDataList(licensesLog.LogEntries), licensesLog.IsValidLogEntriesCount);
        }

        /// <summary>
        /// Maps each entry to a row keyed by the shared column names plus "LicenseId", which
        /// matches the Field of the column inserted in CreateSpecificColumns. InvariantCulture
        /// matters because "/" in a custom format is the culture's date separator; invariant keeps
        /// it "/". A null entries list makes Select throw.
        /// </summary>
        private List<Dictionary<string, object>> CreateDataList(List<LicenseLogEntryModel> entries)
        {
            var dataList = entries.Select(entry => new Dictionary<string, object>
            {
                { Qframework.Web.Shared.Resources.ColumnNames.TimeStamp, entry.TimeStamp.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture) },
                { Qframework.Web.Shared.Resources.ColumnNames.MemberName, entry.MemberName},
                { "LicenseId",entry.LicenseId },
                { Qframework.Web.Shared.Resources.ColumnNames.IpAddress,entry.IpAddress },
                { Qframework.Web.Shared.Resources.ColumnNames.MacAddress, entry.MacAddress },
                { Qframework.Web.Shared.Resources.ColumnNames.IsValidEntry,entry.IsValidEntry },
                { Qframework.Web.Shared.Resources.ColumnNames.ActionName, entry.ActionName },
            }).ToList();
            return dataList;
        }

        protected override void CreateSpecificColumns(List<ColumnModel> tableColumns)
        {
            // Index 1 places the licence id between the validity column and the member name
            // column.
            tableColumns.Insert(1, new ColumnModel
            {
                Field = "LicenseId",
                Formatter = "getStringFormatter",
                SearchFormatter = true,
                Sortable = false,
                Title = Qframework.Web.Mvc.Properties.Resources.Id,
            });
            TablePropertyModel.CreateHiddenColumnModel(Qframework.Web.Shared.Resources.ColumnNames.IsValidEntry);
        }
    }
}
