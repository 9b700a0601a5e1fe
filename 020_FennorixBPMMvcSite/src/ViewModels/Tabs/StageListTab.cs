/*
 * Builds the stages tab: a table of template stages plus a calendar section for the stage. The
 * constructor first adds the "General" group and fills the table inside it. Each stage becomes one
 * row dictionary whose keys match the column fields from GetTableColumns. It then adds a
 * "Calendar" group holding a checkbox property that wraps a multi-select calendar property. When
 * the tab is editable, it also adds a save button. The stored calendar id drives both whether the
 * checkbox is ticked and which calendar is selected.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BPM.Mvc.Actions;
using Fennorix.BPM.Mvc.Models.SolutionTree;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Models.Settings;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Properties;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs
{
    public class StageListTab : TabList
    {
        /// <summary>
        /// Set once in the constructor; Guid.Empty means the stage has no calendar.
        /// </summary>
        private Guid _stageCalendarId;
        public StageListTab(List<TemplateStageModel> templateStages, Guid containerId, bool isReadonly, PackageBaseModel packageBase, Guid stageCalendarId) :
            base(containerId, isReadonly, packageBase)
        {
            // Must be assigned before AddCalendarFields runs at the end of the constructor,
            // because both the checkbox value and the selected calendar read it.
            _stageCalendarId = stageCalendarId;
            ModuleName = "stages";
            TabType = TabType.Stage;
            // The table created next refers to this group by the name "General", so the group is
            // added first.
            AddGroup("General", 0, string.Empty, true, true, true, true);

            CreateTableModel(isReadonly, templateStages);
            AddCalendarGroup();
            AddCalendarFields(BackendActions.Instance.GetCalendars(), isReadonly);
        }

        /// <summary>
        /// Field names here must match the keys produced in TemplateStagesToList. The hidden
        /// columns carry ids and time limits in each row without displaying them.
        /// </summary>
        protected override List<ColumnModel> GetTableColumns()
        {
            var columns = new List<ColumnModel>();
            columns.Add(CreateStateColumn());
            columns.Add(CreateHiddenColumnModel("id"));
            columns.Add(CreateHiddenColumnModel("parentId"));
            columns.Add(new ColumnModel { Field = "name", Formatter = "viewModelIndexFormatter", Title = Resources.Name, Sortable = true });
            columns.Add(new ColumnModel { Field = "description", Formatter = "viewModelIndexFormatter", Title = Resources.Description, Sortable = true});
            columns.Add(CreateHiddenColumnModel("expectedTime"));
            columns.Add(CreateHiddenColumnModel("maximumTime"));
            columns.Add(CreateHiddenColumnModel("expectedTimeTos"));
            columns.Add(CreateHiddenColumnModel("maximumTimeTos"));
            return columns;
        }
        
        private void CreateTableModel(bool isReadonly, List<TemplateStageModel> templateStages)
        {
            var stagesTable = CreateTable("stages", "General", 0, isReadonly);
            // A null list becomes an empty table instead of failing in Select.
            templateStages = templateStages ?? new List<TemplateStageModel>();
            stagesTable.DataList = TemplateStagesToList(templateStages);
            Properties.Add(stagesTable);
        }

        private List<Dictionary<string, object>> TemplateStagesToList(List<TemplateStageModel> stages)
        {
            // One dictionary per stage, in input order; the container id is stored under both
            // "parentId" and "ContainerId".
            return stages.Select(m => new Dictionary<string, object>()
            {
                {"description", m.Description},
                {"id", m.Id},
                {"parentId", m.ContainerId},
                // and under the name the stage's panel reads, which it posts back (it showed an empty id)
                {"ContainerId", m.ContainerId},
                {"name", m.Name},
                {"expectedTime", m.ExpectedTime},
                {"maximumTime", m.MaximumTime},
                {"expectedTimeTos", m.ExpectedTimeTos},
                {"maximumTimeTos", m.MaximumTimeTos},
            }).ToList();
        }
        private void AddCalendarGroup()
        {
            // Added before AddCalendarFields, whose properties name this "Calendar" group.
            Groups.Add(
                "Calendar", new FormGroupModel(1, "Calendar", Site.Properties.Resources.Calendar, true, true, true, true));
        }
        private void AddCalendarFields(List<SimpleCalendarModel> calendars, bool isReadonly)
        {
            // The checkbox wraps the calendar selector built by GetCalendarsProperties, so the
            // selector is part of this complex property rather than a separate entry in
            // Properties.
            var useCalendarProperty = BPMPropertiesHelper.CreateComplexCheckBoxProperty(
                "Calendar", 
                Site.Properties.Resources.UseCalendar, 
                "Calendar", 
                0,
                ItemScope.Write,
                propertiesToBeSelected: GetCalendarsProperties(calendars),
                allowCommonProperty:false, 
                useValues: true, 
                isMultiSelect: true );

            // Stored as the text of a bool: an empty id gives "False", and any other id gives
            // "True".
            useCalendarProperty.Value = (_stageCalendarId != Guid.Empty).ToString();
            // Replaces the Write scope passed at creation when the tab is read-only.
            useCalendarProperty.Scope = isReadonly? ItemScope.Read : ItemScope.Write;

            Properties.Add(useCalendarProperty);
            // The save button is only offered when the tab can be edited.
            if (!isReadonly)
            {
                AddDeleteButton("Calendar");
            }
        }

        /// <summary>
        /// Adds a button property to the named group with a single save button whose id matches the
        /// property name.
        /// </summary>
        private void AddDeleteButton(string groupName)
        {
            var calendarSection = PropertiesHelper.CreateButtonProperty(
                "BPMAddCalendarProperty", 
                string.Empty, 
                groupName,
                GetButtonsList("BPMAddCalendarProperty"), 
                0, 
                ItemScope.Write,
                string.Empty, 
                string.Empty, 
                KeepActiveButtons.None);

            Properties.Add(calendarSection);
        }

        private List<CommandButtonItem> GetButtonsList(string id)
        {
            var result = new List<CommandButtonItem>();
            // The "save-complex-section" class marks this as the save action for the complex
            // calendar section.
            result.Add(new CommandButtonItem()
            {
                Id = id,
                Class = "save-complex-section",
                Title = Resources.Save
            });
            return result;
        }

        private PropertyModel GetCalendarsProperties(List<SimpleCalendarModel> calendars)
        {
            var result = BPMPropertiesHelper.CreateCalendarProperty(
                "BPMCalendarsProperty",
                "Calendar",
                Site.Properties.Resources.UseCalendar,
                4,
                ItemScope.Write,
                calendars
            );

            // Set even when no calendar is assigned; the checkbox value tells the two cases apart.
            result.Value = _stageCalendarId.ToString();

            return result;
        }
    }

}
