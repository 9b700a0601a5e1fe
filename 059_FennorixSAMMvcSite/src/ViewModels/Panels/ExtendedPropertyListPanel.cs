/*
 * Defines a base panel that lists extended properties in one sortable, searchable table with add,
 * edit and delete actions and an optional history action. The constructor stores the history
 * permission and then builds the table. CreateGlobalCustomActions, CreateColumns and CreateRows
 * feed SAMPropertiesHelper, and the result is added to Properties under the name "Modulo". Derived
 * panels supply only the delete endpoint through GetDeleteUrl. SetReadOnlyMode later finds that
 * table by name and swaps its actions for a view-only set, reusing AddRowActions so the history
 * action follows the same permission.
 */
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.SAM.Mvc.Helpers;
using Qframework.Common;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Resources = Fennorix.Common.Properties.Resources;
using ListItemModel = Fennorix.BusinessLayer.Models.Configuration.ListItemModel;
using ListPropertyModel = Fennorix.BusinessLayer.Models.Configuration.ListPropertyModel;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public abstract class ExtendedPropertyListPanel : SAMCenterPanel
    {
        private readonly bool userCanViewHistory;

        /// <summary>
        /// This is called from CreateGlobalCustomActions during base construction, so a derived
        /// override runs before the derived constructor body has executed.
        /// </summary>
        protected abstract string GetDeleteUrl();

        public ExtendedPropertyListPanel(List<ExtendedPropertyModel> customProperties, string listTitle, bool userCanViewHistory) 
            : base(listTitle)
        {
            // Must be assigned before AddTableProperty, because building the actions reads it to
            // decide whether to add the ViewHistory row action.
            this.userCanViewHistory = userCanViewHistory;

            AddTableProperty(customProperties, 1);
        }
        public override string ModuleName
        {
            get
            {
                return "SAMExtendedPropertyListModule";
            }
        }

        private void AddTableProperty(List<ExtendedPropertyModel> customProperties, int selectMode)
        {
            var customActions = CreateGlobalCustomActions();
            var columns = CreateColumns();
            var rows = CreateRows(customProperties);

            // "Modulo" is the name SetReadOnlyMode searches for. Rows are identified by Key and
            // sorted on it in descending order. A row double-click raises the event set as the
            // trigger for the table's default action.
            var tableProperty = SAMPropertiesHelper.CreateTableProperty("Modulo", string.Empty, "SAMCorporativeExtendedPropertyTable", selectMode, ItemScope.View, customActions, columns, rows);
            tableProperty.UniqueId = Key;
            tableProperty.ShowPagination = true;
            tableProperty.SortName = Key;
            tableProperty.SortOrder = "desc";
            tableProperty.EnableDoubleClickForDefaultAction = true;
            tableProperty.EventForCallingDefaultAction = "dbl-click-row.bs.table";
            tableProperty.ShowSearch = true;

            Properties.Add(tableProperty);
        }

        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateGlobalCustomActions()
        {
            // Edit is limited to one selected row, while Delete is not. Delete goes through Ajax
            // to the URL from GetDeleteUrl and carries the given success and error messages.
            var customActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                { "TableActions", new Dictionary<string, ItemActionModel>
                    {
                        { "Add", new ItemActionModel {Description = Qframework.Web.Mvc.Properties.Resources.Add, IconClass="plus", KeepAlways = true, Name = "Add", Type = ItemActionType.GetPartialView} },
                    }
                },
                { "RowActions", new Dictionary<string, ItemActionModel>
                    {
                        { "Edit", new ItemActionModel {AppliesToOnlyOne = true, Description = Qframework.Web.Mvc.Properties.Resources.Edit, IconClass = "edit", KeepAlways = false, Type = ItemActionType.GetPartialView}},
                        { "Delete", new ItemActionModel { AppliesToOnlyOne = false, Description= Qframework.Web.Mvc.Properties.Resources.Delete, IconClass = "ban-circle", Url = GetDeleteUrl(),  Type = ItemActionType.Ajax, SuccessMessage = Fennorix.SAM.Mvc.Site.Properties.Resources.ElementsDeletedSuccessfully, ErrorMessage = Fennorix.SAM.Mvc.Site.Properties.Resources.ElementsDeletedError}},
                    }
                },
            };

            AddRowActions(customActions);

            return customActions;
        }

        private List<ColumnModel> CreateColumns()
        {
            // A state column comes first, followed by type, key and label. ListValues is hidden,
            // so each row's list items are present in the table without being displayed.
            var columns = new List<ColumnModel>
            {
                TablePropertyModel.CreateStateColumn("state"),
                new ColumnModel { Width = "60", Field = "DataType", Title = Resources.Type, Formatter = ModuleName+".itemTypeFormatter", Sorter = ModuleName+".itemTypeSorter" },
                new ColumnModel(Key, Resources.Key, "textWithEllipses"),
                new ColumnModel(Text, Fennorix.SAM.Mvc.Site.Properties.Resources.Label, "textWithEllipses"),
                TablePropertyModel.CreateHiddenColumnModel(ListValues)
            };

            return columns;
        }

        private List<Dictionary<string, object>> CreateRows(List<ExtendedPropertyModel> customProperties)
        {
            // Only ListPropertyModel instances carry list items. Every other property gets a new
            // empty list, so its ListValues entry is a list rather than missing.
            var rows = customProperties
                .Select(e => new Dictionary<string, object>
                {
                    { DataType, e.Type.ToString() },
                    { Key, e.Key },
                    { Text, e.Text },
                    { ListValues, e is ListPropertyModel ? ((ListPropertyModel) e).ListItems : new List<ListItemModel>() }
                }).ToList();
            return rows;
        }

        public override void SetReadOnlyMode()
        {
            foreach (var property in Properties)
            {
                // Any scope above View is lowered to View, so no property keeps a higher scope in
                // read-only mode.
                if (property.Scope > ItemScope.View)
                    property.Scope = ItemScope.View;

                if (property.Name == "Modulo")
                {
                    var tableProperty = (TablePropertyModel) property;

                    // Replaces the whole action set with a single view action, which drops Add,
                    // Edit and Delete. The new dictionary still contains a RowActions entry, so
                    // AddRowActions can append ViewHistory to it.
                    tableProperty.CustomActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
                    {
                        { "RowActions", new Dictionary<string, ItemActionModel>
                            {
                                { "EditReadOnly", new ItemActionModel {AppliesToOnlyOne = true, Description = Qframework.Web.Mvc.Properties.Resources.View, IconClass = "eye-open", KeepAlways = false, Type = ItemActionType.GetPartialView}},
                            }
                        },
                    };

                    AddRowActions(tableProperty.CustomActions);
                }
            }
        }

        private void AddRowActions(Dictionary<string, Dictionary<string, ItemActionModel>> customActions)
        {
            // The indexer throws if RowActions is absent, and Add throws if ViewHistory already
            // exists. Each caller therefore passes a freshly built dictionary that has a
            // RowActions entry.
            if (userCanViewHistory)
                customActions["RowActions"].Add("ViewHistory", new ItemActionModel { AppliesToOnlyOne = true, Description = Fennorix.SAM.Mvc.Site.Properties.Resources.ViewHistory, IconClass = "th-list", KeepAlways = false, Type = ItemActionType.GetPartialView });
        }
    }
}
