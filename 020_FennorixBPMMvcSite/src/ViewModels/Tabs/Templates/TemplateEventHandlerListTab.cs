/*
 * Builds the view model for a tab that lists event handlers. The constructor marks the tab as the
 * event tab and adds one table whose rows are TemplateEventHandlerModel objects turned into
 * dictionaries. Of the seven row keys, only Name and HandlerType get visible columns. The other
 * five are hidden columns, so the full handler record stays in each row.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BPM.Mvc.Site.Properties;
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs.Templates
{
    public class TemplateEventHandlerListTab : TabList
    {
        public TemplateEventHandlerListTab(List<TemplateEventHandlerModel> eventHandlers, System.Guid containerId, bool isReadonly, PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
            ModuleName = "eventHandlers";
            TabType = TabType.Event;
            AddEventHandlerTable(isReadonly, eventHandlers);
        }

        protected override List<ColumnModel> GetTableColumns()
        {
            var columns = new List<ColumnModel>();

            // ContainerId comes before Id here. Description is made with CreateHiddenColumnModel,
            // not as a titled column with Visible = false as in the data and data domain tabs.
            columns.Add(CreateStateColumn());
            columns.Add(CreateHiddenColumnModel(StringConstants.ContainerId));
            columns.Add(CreateHiddenColumnModel(StringConstants.Id));

            columns.Add(CreateHiddenColumnModel(StringConstants.Description));
            columns.Add(CreateHiddenColumnModel(StringConstants.HandlerInfo));
            columns.Add(CreateHiddenColumnModel(StringConstants.OrderRule));

            // Neither visible column sets Sortable, unlike the visible columns in the other
            // template tabs.
            columns.Add(new ColumnModel
            {
                Field = StringConstants.Name,
                Formatter = StringConstants.EllipsisColumnFormatter,
                Title = Qframework.Web.Mvc.Properties.Resources.Name
            });

            // The Type column renders the HandlerType string through the handler-type formatter,
            // with SearchFormatter on.
            columns.Add(new ColumnModel
            {
                Field = StringConstants.HandlerType,
                Formatter = StringConstants.HandlerTypeFormatter,
                Title = Resources.Type,
                SearchFormatter = true
            });

            return columns;
        }

        /// <summary>
        /// Null input becomes an empty list before conversion, so the table is still created and
        /// added, with an empty DataList.
        /// </summary>
        private void AddEventHandlerTable(bool isEditable, List<TemplateEventHandlerModel> eventHandlerModels)
        {
            var eventHandlerTable = CreateTable(StringConstants.EventHandlers,
                StringConstants.UpdateUrl, 0, isEditable);

            eventHandlerModels = eventHandlerModels ?? new List<TemplateEventHandlerModel>();
            eventHandlerTable.DataList = ConvertEventHandlerModelToDictionaryData(eventHandlerModels);

            Properties.Add(eventHandlerTable);
        }

        /// <summary>
        /// Maps each handler to seven entries that match the seven column fields. HandlerType is
        /// stored through ToString(). The Order property is written under the OrderRule key, which
        /// is the Field the hidden column uses.
        /// </summary>
        private List<Dictionary<string, object>> ConvertEventHandlerModelToDictionaryData(
            List<TemplateEventHandlerModel> eventHandlers)
        {
            return eventHandlers.Select(eventHandler => new Dictionary<string, object>
            {
                {StringConstants.ContainerId, eventHandler.ContainerId},
                {StringConstants.Description, eventHandler.Description},
                {StringConstants.HandlerInfo, eventHandler.HandlerInfo},
                {StringConstants.HandlerType, eventHandler.HandlerType.ToString()},
                {StringConstants.Id, eventHandler.Id},
                {StringConstants.Name, eventHandler.Name},
                {StringConstants.OrderRule, eventHandler.Order},
            }).ToList();
        }
    }
}
