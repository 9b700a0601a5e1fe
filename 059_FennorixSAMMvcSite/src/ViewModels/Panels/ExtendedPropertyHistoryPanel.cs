/*
 * Builds the history panel for extended property log entries, covering either one named property
 * or all of them. The constructor picks the panel title and records whether the view is global. It
 * then passes the rows from GetRows and the entry-count validity flag to AddTableProperty.
 * CreateSpecificColumns puts a linked Key column first only in the global case, and it always
 * appends a hidden SecurityMemberType column.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Qframework.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class ExtendedPropertyHistoryPanel : HistoryPanel
    {
        private readonly bool isGlobal;

        public ExtendedPropertyHistoryPanel(ExtendedPropertiesLogEntriesModel extendedPropertyLogEntries, string extendedPropertyName) 
            : base(extendedPropertyName == null ? Fennorix.SAM.Mvc.Site.Properties.Resources.ExtendedPropertiesHistory : string.Format(Fennorix.SAM.Mvc.Site.Properties.Resources.HistoryOf, extendedPropertyName))
        {
            // A null name means entries for every property are shown. The flag is set before
            // AddTableProperty is called, so any column creation that runs during that call sees
            // it.
            isGlobal = extendedPropertyName == null;

            AddTableProperty(GetRows(extendedPropertyLogEntries.LogEntries), extendedPropertyLogEntries.IsValidLogEntriesCount);
        }

        public override string ModuleName 
        {
            get 
            {
                return "SAMExtendedPropertyHistoryModule";
            }
        }

        private List<Dictionary<string, object>> GetRows(List<ExtendedPropertyLogEntryModel> logEntries)
        {
            // Each log entry becomes one row dictionary keyed by the base panel's field names. The
            // timestamp uses the "G" format, which is the current culture's general date with long
            // time. Enum values are turned into their names.
            return logEntries
                .Select(e => new Dictionary<string, object>
                {
                    {Title, e.TimeStamp.ToString("G")},
                    {MemberId, e.MemberID},
                    {MemberName, e.MemberName},
                    {ActionName, e.ActionName},
                    {Ip, e.IpAddress},
                    {ValidLogEntry, e.IsValidEntry},
                    {MacAddress, e.MacAddress},
                    {Key, e.Key},
                    {Text, e.Text},
                    {DataType, e.DataType.ToString()},
                    {ListValues, e.ListValues},
                    {SecurityMemberType, e.SecurityMemberType.ToString()}
                }).ToList();
        }

        protected override void CreateSpecificColumns(List<ColumnModel> tableColumns)
        {
            if (isGlobal)
            {
                tableColumns.Insert(0, new ColumnModel { Field = Key, Title = Qframework.Web.Mvc.Properties.Resources.Item, Formatter = ModuleName + ".linkFormatter" });
            }

            tableColumns.Add(TablePropertyModel.CreateHiddenColumnModel(SecurityMemberType));
        }
    }
}
