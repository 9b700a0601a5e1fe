/*
 * Builds a non-collapsible, non-saving panel that shows a package's action history. A single
 * group, titled with the encoded package name, holds a searchable, client-paged table of log
 * entries sorted newest first. A warning label follows the table only when the log reports an
 * invalid entries count. Each log entry becomes one row dictionary, and the column list decides
 * which of its fields are shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;

using Fennorix.BPM.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.SolutionTree;

using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Site.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
	public class PackageHistoryPanel : BPMPanel
	{
		#region Constructors

		public PackageHistoryPanel(PackageLogModel packageLog, string packageName)
		{
			AllowCollapse = false;
			AllowSave = false;
			ShowExpanded = true;

			HeaderIconClass = "fal fa-history";
			HeaderPropertyName = "Name";
			ModuleName = "historyPropertyItem";

			AddHeaderGroupName();

			// The title already contains &quot; entities, so the name is HTML-encoded to keep
			// characters such as < or & in it from being read as markup.
			AddGroup("PackageHistoryTab", 0, $"{Resources.ActionsHistory} &quot;{HttpUtility.HtmlEncode(packageName)}&quot;");
			AddHeaderProperty(Resources.History, ItemScope.Instance, false);

			var i = 0;
			// The table takes order 0; the warning label, when added, takes 1.
			AddVersionPackageLogEntriesTable(packageLog.Entries, i++);

			if (!packageLog.IsValidEntriesCount)
			{
				AddIsValidEntriesCountProperty(i++);
			}
		}

		#endregion Constructors

		#region Methods

		private void AddIsValidEntriesCountProperty(int i)
		{
			var isValid = BPMPropertiesHelper.CreateProperty("IsValid", string.Empty, "PackageHistoryTab", i, ItemScope.Instance, Resources.HasInvalidEntriesCount);
			isValid.ControlType = ControlType.Label;
			isValid.HtmlAttributes.Add("data-icon-class", "fad fa-exclamation-triangle");
			Properties.Add(isValid);
		}

		private void AddVersionPackageLogEntriesTable(List<PackageLogEntryModel> entries, int i)
		{
			var solutionTable = BPMPropertiesHelper.CreateTableProperty("VersionPackageLogEntries", string.Empty, "PackageHistoryTab", i, ItemScope.Instance);
			solutionTable.ShowSearch = true;
			solutionTable.ShowColumns = true;
			solutionTable.Columns = GetVersionPackageColumnsAction();
			// Initial sort is on "Date", descending, which is the column that has the dateSorter.
			solutionTable.SortName = "Date";
			solutionTable.SortOrder = "desc";
			solutionTable.DataList = GetVersionPackageLogEntriesTable(entries);
			solutionTable.RowAttributes = "customTrStyle";
			solutionTable.ClientPagination = true;
			solutionTable.ShowPagination = true;

			Properties.Add(solutionTable);
		}

		private List<Dictionary<string, object>> GetVersionPackageLogEntriesTable(List<PackageLogEntryModel> entries)
		{
			// Throws if entries is null or an entry has no User. Every field is copied, including
			// those only held by hidden columns. The timestamp becomes a zero-padded, year-first
			// string, so text order and time order agree.
			return entries.Select(k => new Dictionary<string, object>
			{
				{"PackageId", k.PackageId},
				{"Date", k.Timestamp.ToString("yyyy-MM-dd HH:mm:ss")},
				{"UserName", k.User.Name},
				{"Action", k.ActionName},
				{"Source", k.Source},
				{"IsValid", k.IsValid},
				{"IP", k.IPAddress},
				{"MacAddress", k.MacAddress},
				{"PackageName", k.PackageName},
				{"Comment", k.Comment},
				{"ActionDescription", k.ActionDescription}
			}).ToList();
		}

		/// <summary>
		/// Four columns are displayed. IP, MacAddress, Action, IsValid, Source and PackageId stay
		/// in each row as hidden columns without being shown.
		/// </summary>
		private List<ColumnModel> GetVersionPackageColumnsAction()
		{
			return new()
			{
				new()
				{
					// Only the Date column is centered and uses the date formatter and sorter.
					Align = "center",
					Field = "Date",
					Formatter = "dateFormatter",
					Searchable = true,
					SearchFormatter = true,
					Sorter = "dateSorter",
					Sortable = true,
					Title = Qframework.Web.Mvc.Properties.Resources.Date,
					Width = "230px;"
				},
				new()
				{
					Field = "UserName",
					Searchable = true,
					Sortable = true,
					Title = Qframework.Web.Mvc.Properties.Resources.UserName,
					Width = "230px;"
				},
				new()
				{
					Field = "ActionDescription",
					Formatter = "textFormatter",
					Searchable = true,
					Sortable = true,
					Title = Qframework.Web.Mvc.Properties.Resources.Action,
					Width = "230px;"
				},
				new()
				{
					Field = "Comment",
					Formatter = "textFormatter",
					Searchable = true,
					Sortable = true,
					Title = Resources.Comment,
					Width = "228px;"
				},
				TablePropertyModel.CreateHiddenColumnModel("IP"),
				TablePropertyModel.CreateHiddenColumnModel("MacAddress"),
				TablePropertyModel.CreateHiddenColumnModel("Action"),
				TablePropertyModel.CreateHiddenColumnModel("IsValid"),
				TablePropertyModel.CreateHiddenColumnModel("Source"),
				TablePropertyModel.CreateHiddenColumnModel("PackageId")
			};
		}

		#endregion Methods
	}
}
