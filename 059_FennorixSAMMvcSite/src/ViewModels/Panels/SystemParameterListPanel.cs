/*
 * Builds the read-only list panel for system parameters as a single table property in Properties.
 * The constructor passes a localized title to the base class and calls GenerateProperty once,
 * which joins row actions, column definitions and row data into that table. Row data and columns
 * share the same constant keys, so every row dictionary lines up with the column fields. Which
 * actions exist and which one is the default depend on the two permission flags. Client-side
 * behaviour is named by strings prefixed with ModuleName.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.Mvc.Helpers;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Qframework.Common;
using Constants = Fennorix.Common.Constants;
using Qframework.Common.ExGlobalization;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Models;
using Resources = Qframework.Web.Mvc.Properties.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class SystemParameterListPanel : SAMCenterPanel
    {
        /// <summary>
        /// systemParameters must not be null, because GenerateDataSource calls Select on it and
        /// LINQ throws ArgumentNullException on a null source; an empty list gives a table with no
        /// rows.
        /// </summary>
        public SystemParameterListPanel(List<SystemParameterModel> systemParameters,
                                        bool userCanViewHistory,
                                        bool userCanManageConfiguration) : base(Fennorix.SAM.Mvc.Site.Properties.Resources.SystemParameters)
        {
            // The 1 becomes the index argument of the single table property this panel holds.
            GenerateProperty(systemParameters, 1, userCanViewHistory, userCanManageConfiguration);
        }

        /// <summary>
        /// This value prefixes the client-side handler names built below, such as the row mapper,
        /// group formatter, column formatters and sorters.
        /// </summary>
        public override string ModuleName => $"{Constants.Modules.SystemParameter}";

        #region Private methods
        /// <summary>
        /// Builds actions, columns and data first, then sets table options on the created property
        /// before adding it, so the table is complete when it joins Properties.
        /// </summary>
        private void GenerateProperty(List<SystemParameterModel> systemParameters, int index, bool userCanViewHistory, bool userCanManageConfiguration)
        {
            var actions = GenerateActions(userCanViewHistory, userCanManageConfiguration);
            var columns = GenerateColumns();
            var dataSource = GenerateDataSource(systemParameters, userCanViewHistory);

            var tableProperty = SAMPropertiesHelper.CreateTableProperty("systemParameters", string.Empty, Constants.BusinessEntityClassName.SystemParameter, index, ItemScope.Readonly, actions, columns, dataSource);
            // Double-clicking a row raises the named event, and that event runs DefaultAction, set
            // below.
            tableProperty.EnableDoubleClickForDefaultAction = true;
            tableProperty.EventForCallingDefaultAction = "onTableDoubleClickRow.systemParameter";
            tableProperty.GroupByExtension = GenerateGroupByBehavior();
            tableProperty.RowAttributes = $"{ModuleName}.onMapTableRow";
            tableProperty.ShowPagination = true;
            tableProperty.SingleSelect = true;
            // Rows start sorted ascending by the technical name, which is the hidden Name column
            // and not the shown display name.
            tableProperty.SortName = Constants.SystemParameters.Name;
            tableProperty.SortOrder = "asc";
            tableProperty.ShowSearch = true;
            // The status field holds On or Off per row, as written in GenerateDataSource; these
            // are the same status values used as keys in GenerateActions.
            tableProperty.StatusColumn = Constants.SystemParameters.Status;
            tableProperty.ShowColumns = true;
            // Edit is the default only when the Edit action is also registered in GenerateActions,
            // so the double-click action always matches an action that exists for these
            // permissions.
            tableProperty.DefaultAction = userCanManageConfiguration ? UIConstants.ListItemActions.Edit : UIConstants.ListItemActions.View;
            Properties.Add(tableProperty);
        }

        /// <summary>
        /// Offers two grouping choices: by section, which is the default, and an entry with an
        /// empty field key labelled as no grouping.
        /// </summary>
        private GroupByExtension GenerateGroupByBehavior()
        {
            var groupByExtension = new GroupByExtension
            {
                DefaultGroupByField = Constants.SystemParameters.Section,
                GroupBy = true,
                GroupByFields =
                [
                    new KeyValuePair<string, string>(Constants.SystemParameters.Section, Fennorix.SAM.Mvc.Site.Properties.Resources.Section),
                    new KeyValuePair<string, string>(string.Empty, Fennorix.SAM.Mvc.Site.Properties.Resources.NoGroup)
                ],
                GroupByFormatter = $"{ModuleName}.onGroupByList"
            };
            return groupByExtension;
        }

        /// <summary>
        /// Returns action groups keyed first by bucket: a toolbar bucket that always holds View,
        /// and an ItemStatus.On bucket filled according to permissions. For example, with manage
        /// false and history true, the On bucket holds only ViewHistory and DefaultAction stays
        /// View.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> GenerateActions(bool userCanViewHistory, bool userCanManageConfiguration)
        {
            var actions = new Dictionary<string, Dictionary<string, ItemActionModel>>();
            // The On bucket is created empty up front, because the conditional Add calls below
            // index into it and would throw KeyNotFoundException if the entry did not exist.
            actions.Add(UIConstants.ItemStatus.On, []);
            actions.Add(Constants.Actions.TOOLBAR, new Dictionary<string, ItemActionModel>
            {
                [UIConstants.ListItemActions.View] = new ItemActionModel
                {
                    AppliesToOnlyOne = true,
                    Description = Resources.View,
                    IconClass = "fa-search",
                    KeepAlways = false,
                    type = ItemActionType.Modal,
                    Position = 0
                }
            });

            if (userCanManageConfiguration)
            {
                // Position values 0, 1 and 2 give View, Edit and ViewHistory a fixed relative
                // order whichever subset is present.
                actions[UIConstants.ItemStatus.On].Add(UIConstants.ListItemActions.Edit, new ItemActionModel
                {
                    AppliesToOnlyOne = true,
                    Description = Resources.Edit,
                    IconClass = "fa-edit",
                    KeepAlways = false,
                    type = ItemActionType.Modal,
                    Position = 1
                });
            }

            if (userCanViewHistory)
            {
                actions[UIConstants.ItemStatus.On].Add(UIConstants.ListItemActions.ViewHistory, new ItemActionModel
                {
                    AppliesToOnlyOne = true,
                    Description = Fennorix.SAM.Mvc.Site.Properties.Resources.ViewHistory,
                    IconClass = "fa-history",
                    KeepAlways = false,
                    type = ItemActionType.Modal,
                    Position = 2
                });
            }

            return actions;
        }

        /// <summary>
        /// Defines the visible columns and then hidden ones; the hidden ones are IsCustom,
        /// IsEditable, DefaultValue, Section, Status and UseDefaultValue, so each row carries those
        /// values for the client handlers without showing them.
        /// </summary>
        private List<ColumnModel> GenerateColumns()
        {
            var columns = new List<ColumnModel>
            {
                TablePropertyModel.CreateStateColumn(Constants.SystemParameters.Status),
                new ColumnModel
                {
                    Align = UIConstants.TextAlign.Left,
                    CustomSearch = "onSearch",
                    Field = Constants.SystemParameters.IsFromFile,
                    Title = Fennorix.SAM.Mvc.Site.Properties.Resources.Source,
                    Formatter = $"{ModuleName}.onFormatSecionColumn",
                    SearchFormatter = true,
                    Sorter = $"{ModuleName}.onSorterSection",
                    Width = UIConstants.ColumnWidths.Medium,
                    Switchable = false
                },
                new ColumnModel
                {
                    Align = UIConstants.TextAlign.Left,
                    CustomSearch = "onSearch",
                    Field = Constants.PropertiesName.Type,
                    Title = Fennorix.Common.Properties.Resources.Type,
                    Formatter = $"{ModuleName}.onFormatTypeColumn",
                    SearchFormatter = true,
                    Sorter = $"{ModuleName}.onSorterType",
                    Width = UIConstants.ColumnWidths.Medium,
                    Switchable = false
                },
                new ColumnModel
                {
                    Field = Constants.SystemParameters.Name,
                    Title = Fennorix.SAM.Mvc.Site.Properties.Resources.TechnicalName,
                    Formatter = "gbc.onFormatName",
                    SearchFormatter = true,
                    Visible = false
                },
                new ColumnModel
                {
                    Field = Constants.SystemParameters.DisplayName,
                    Title = Fennorix.Common.Properties.Resources.Name,
                    Formatter = "gbc.onFormatName",
                    SearchFormatter = true,
                    Sorter = "gbc.onSorterName",
                    Switchable = false
                },
                new ColumnModel
                {
                    CustomSearch = $"{ModuleName}.onSearch",
                    Field = Constants.SystemParameters.ParameterValue,
                    Title = Resources.Value,
                    Formatter = $"{ModuleName}.onFormatValue",
                    SearchFormatter = true,
                    Sorter = $"{ModuleName}.onSorterValue",
                    Switchable = false
                },
                new ColumnModel
                {
                    Align = UIConstants.TextAlign.Left,
                    Title = Fennorix.SAM.Mvc.Site.Properties.Resources.Information,
                    Field = Constants.SystemParameters.Information,
                    Formatter = $"{ModuleName}.onFormatInformationColumn",
                    Sortable = false,
                    Searchable = false,
                    Width = UIConstants.ColumnWidths.Medium,
                    Switchable = false
                },
                TablePropertyModel.CreateHiddenColumnModel(Constants.SystemParameters.IsCustom),
                TablePropertyModel.CreateHiddenColumnModel(Constants.SystemParameters.IsEditable),
                TablePropertyModel.CreateHiddenColumnModel(nameof(SystemParameterModel.DefaultValue)),
                TablePropertyModel.CreateHiddenColumnModel(Constants.SystemParameters.Section),
                TablePropertyModel.CreateHiddenColumnModel(Constants.SystemParameters.Status),
                TablePropertyModel.CreateHiddenColumnModel(Constants.SystemParameters.UseDefaultValue)
            };

            return columns;
        }

        /// <summary>
        /// Projects each parameter into one dictionary, keyed by the same constants the columns use
        /// as fields. DataType is stored as its enum name, and DisplayName receives the raw Name.
        /// Status is On when IsEditable is true and Off otherwise, so a non-editable parameter gets
        /// Off and does not match the On action bucket.
        /// </summary>
        private List<Dictionary<string, object>> GenerateDataSource(List<SystemParameterModel> systemParameters, bool userCanViewHistory)
        {
            return systemParameters.Select(sp => new Dictionary<string, object>
            {
                [Constants.PropertiesName.Type] = sp.DataType.ToString(),
                [Constants.SystemParameters.DefaultValue] = sp.DefaultValue,
                [Constants.SystemParameters.IsCustom] = sp.IsCustom,
                [Constants.SystemParameters.IsEditable] = sp.IsEditable,
                [Constants.SystemParameters.IsFromFile] = sp.IsFromFile,
                [Constants.SystemParameters.Name] = sp.Name,
                [Constants.SystemParameters.DisplayName] = sp.Name,
                [Constants.SystemParameters.ParameterValue] = sp.ParameterValue,
                [Constants.SystemParameters.Section] = sp.Section,
                [Constants.SystemParameters.Status] = sp.IsEditable ? UIConstants.ItemStatus.On : UIConstants.ItemStatus.Off,
                [Constants.SystemParameters.UseDefaultValue] = sp.UseDefaultValue
            }).ToList();
        }

        #endregion
    }
}
