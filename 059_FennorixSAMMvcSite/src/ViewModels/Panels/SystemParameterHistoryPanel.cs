/*
 * Builds the history panel for system-parameter log entries, either for every parameter or for one
 * named parameter. The constructor picks the title, records which case applies and passes the
 * entries to the base table, each flattened into a dictionary keyed by column field. The
 * CreateSpecificColumns override adds the parameter-specific columns, whose Field values must
 * match those dictionary keys.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Qframework.Web.Mvc.Models.CustomProperties;
using SiteResources = Fennorix.SAM.Mvc.Site.Properties.Resources;
using FrameworkResources = Qframework.Web.Mvc.Properties.Resources;


namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
  public class SystemParameterHistoryPanel : HistoryPanel
  {
    private bool _isGeneralPanel;

    /// <summary>
    /// A null systemParameterName gives the general title; otherwise "#SystemParameter#" in
    /// HistoryOf is replaced by the resource string looked up under that name.
    /// </summary>
    public SystemParameterHistoryPanel(SystemParameterLogEntriesModel systemParameterLogEntries, string systemParameterName)
      : base(systemParameterName == null ? SiteResources.SystemParametersHistory : SiteResources.HistoryOf.Replace("#SystemParameter#", SiteResources.ResourceManager.GetString(systemParameterName)))
    {
      // Read by CreateSpecificColumns to make the item column visible only in the general panel.
      _isGeneralPanel = systemParameterName == null;

      AddTableProperty(CreateLogsList(systemParameterLogEntries.LogEntries), systemParameterLogEntries.IsValidLogEntriesCount);
    }

    public override string ModuleName => "SystemParameter";

    private List<Dictionary<string, object>> CreateLogsList(List<SystemParameterLogEntryModel> systemParameterLogEntries)
    {
      return systemParameterLogEntries.Select(e => new Dictionary<string, object>
      {
        { "Time", e.TimeStamp.ToString("yyyy-MM-dd HH:mm:ss") },
        { "MemberId", e.MemberID },
        { "MemberName", e.MemberName },
        { "ActionName", e.ActionName },
        { "EventName", e.SystemParameterName },
        { "IPAddress", e.IpAddress },
        { "ResultOk", e.IsValidEntry },
        { "MacAddress", e.MacAddress },
        {"Value", e.SystemParameterValue},
        {"UseDefaultValue", e.SystemParameterUseDefaultValue}
      }).ToList();
    }

    protected override void CreateSpecificColumns(List<ColumnModel> tableColumns)
    {
      // Index 0 puts the item column first; for a single parameter it is still added, but hidden.
      tableColumns.Insert(0, new ColumnModel
      {
        Field = "EventName",
        Title = FrameworkResources.Item,
        Formatter = "Qframework.Grid.SelectionItemFormatter",
        SearchFormatter = true,
        Sorter = "Qframework.Grid.SelectionItemSorter",
        Visible = _isGeneralPanel
      });

      // Index 2 counts the column just inserted at 0; the formatter name becomes
      // "SystemParameterFormatValue".
      tableColumns.Insert(2, new ColumnModel
      {
        Field = "Value",
        Title = FrameworkResources.Value,
        Formatter = ModuleName + "FormatValue",
        SearchFormatter = true,
        Sortable = false
      });

      tableColumns.Add(
                       TablePropertyModel.CreateHiddenColumnModel("UseDefaultValue")
                 );
    }
  }
}
