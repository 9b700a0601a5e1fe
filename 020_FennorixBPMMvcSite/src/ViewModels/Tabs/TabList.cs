/*
 * Supplies the table setup shared by list tabs. A derived class provides its columns through
 * GetTableColumns, and CreateTable combines them with a fixed configuration (search, column
 * chooser, header checkbox, initial sort by Name ascending) and the action set from
 * GetTableActions. Actions are grouped by key: the empty key holds Add and Paste, the
 * ListGroupName key holds View or Edit plus Copy, and "GroupName" holds Delete and Cut. The
 * read-only flag given to CreateTable picks both the row action that is built and the event that
 * double-click fires, so the two strings must stay identical.
 */
namespace Fennorix.BPM.Mvc.Site.ViewModels.Tabs
{
    using Helpers;
    using Fennorix.BPM.Mvc.Site.Properties;
    using Qframework.Common;
    using Qframework.Web.Mvc.Models;
    using Qframework.Web.Mvc.Models.CustomProperties;
    using System.Collections.Generic;

    public abstract partial class TabList : Tab
    {
        /// <summary>
        /// Group key under which GetTableActions registers the per-row actions (View or Edit, and
        /// Copy); the shown subclasses also pass it to CreateTable as the table's group.
        /// </summary>
        protected const string listGroupName = "ListGroupName";

        protected TabList(System.Guid containerId, bool isReadonly, Models.SolutionTree.PackageBaseModel packageBase) :
            base(containerId, isReadonly, packageBase)
        {
        }

        /// <summary>
        /// Each column's Field must match a key in the row dictionaries that the derived class puts
        /// into DataList, as both shown subclasses do.
        /// </summary>
        protected abstract List<ColumnModel> GetTableColumns();

        /// <summary>
        /// The listGroupName parameter hides the constant of the same name, so the group given here
        /// goes to the table property while GetTableActions always keys its row actions under the
        /// constant. The shown callers pass the constant, which keeps the two equal.
        /// </summary>
        protected TablePropertyModel CreateTable(string tableName, string listGroupName, int tabOrder, bool isReadonly)
        {
            var table = BPMPropertiesHelper.CreateTableProperty(tableName, string.Empty, listGroupName, tabOrder, ItemScope.Row);
            table.ShowSearch = true;
            table.RelativeSizeToogleSelector = "#PackageRight";
            table.ShowColumns = true;
            // Columns and actions come from virtual calls, so the derived class decides both;
            // GetTableActions receives the same isReadonly that selects the double-click event
            // below.
            table.Columns = this.GetTableColumns();
            table.CustomActions = this.GetTableActions(isReadonly);
            table.ShowCheckBoxInHeader = true;
            table.EnableDoubleClickForDefaultAction = true;
            // Double-click fires the handler the row action is registered under: the view name when
            // the table is read-only, the edit name otherwise.
            table.EventForCallingDefaultAction = isReadonly ? "OnCustomActionClickViewElement" : "OnCustomActionClickEditElement";
            // The initial sort uses the Name field, which each shown subclass declares as a
            // column.
            table.SortName = "Name";
            table.SortOrder = "asc";
            return table;
        }

        /// <summary>
        /// Crea un modello completo di ColumnModel nascosta e imposta i campi più comuni già implementati
        /// </summary>
        protected ColumnModel CreateHiddenColumnModel(string name)
        {
            return TablePropertyModel.CreateHiddenColumnModel(name);
        }

        protected ColumnModel CreateStateColumn()
        {
            return TablePropertyModel.CreateStateColumn("StateFormatter");
        }

        /// <summary>
        /// Builds a new nested dictionary on every call, keyed first by group and then by action
        /// key. Position sets the order across groups: Add 1, View or Edit 2, Copy 3, Cut 4, Paste
        /// 5, Delete 6.
        /// </summary>
        protected virtual Dictionary<string, Dictionary<string, ItemActionModel>> GetTableActions(bool isReadonly)
        {
            string editKey;
            ItemActionModel edit;
            // Read-only tables get View in place of Edit, under a different key but in the same
            // slot (Position 2, one item only). For example, isReadonly = true gives the key
            // OnCustomActionClickViewElement with the framework's View text, which matches the
            // double-click event set in CreateTable.
            if (isReadonly)
            {
                editKey = "OnCustomActionClickViewElement";
                edit = new ItemActionModel()
                {
                    AppliesToOnlyOne = true,
                    Description = Qframework.Web.Mvc.Properties.Resources.View,
                    IconClass = "glyphicon-eye-open",
                    KeepAlways = false,
                    type = ItemActionType.Call,
                    Position = 2,
                };
            }
            else
            {
                editKey = "OnCustomActionClickEditElement";
                edit = new ItemActionModel()
                {
                    AppliesToOnlyOne = true,
                    Description = Resources.Edit,
                    IconClass = "glyphicon-edit",
                    KeepAlways = false,
                    type = ItemActionType.Call,
                    Position = 2,
                };
            }
            // Add and Paste sit under the empty group key with KeepAlways set and an explicit
            // Name, unlike the row-group actions. Delete is the only action of type FromItems;
            // every other action is Call.
            var dic = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    string.Empty, new Dictionary<string, ItemActionModel>
                    {
                        {
                            "OnCustomActionClickAddElement", new ItemActionModel()
                            {
                                KeepAlways = true,
                                Name = "OnCustomActionClickAddElement",
                                IconClass = "glyphicon-plus",
                                type = ItemActionType.Call,
                                Description = Resources.Add,
                                Position = 1
                            }
                        },
                        {
                            "OnCustomActionClickPasteElement", new ItemActionModel()
                            {
                                Name = "OnCustomActionClickPasteElement",
                                IconClass = "glyphicon-paste",
                                type = ItemActionType.Call,
                                Description = Resources.Paste,
                                KeepAlways = true,
                                Position = 5
                            }
                        }
                    }
                },
                {
                    listGroupName, new Dictionary<string, ItemActionModel>
                    {
                        {
                            editKey, edit
                        },
                        {
                            "OnCustomActionClickCopyElement", new ItemActionModel()
                            {
                                Description = Resources.Copy,
                                IconClass = "glyphicon-copy",
                                type = ItemActionType.Call,
                                Position = 3
                            }
                        }
                    }
                },
                {
                    "GroupName", new Dictionary<string, ItemActionModel>
                    {
                        {
                            "OnCustomActionClickDeleteElement", new ItemActionModel()
                            {
                                Description = Resources.Delete,
                                IconClass = "glyphicon-trash",
                                type = ItemActionType.FromItems,
                                Position = 6
                            }
                        },
                        {
                            "OnCustomActionClickCutElement", new ItemActionModel()
                            {
                                Description = Resources.Cut,
                                IconClass = "glyphicon-scissors",
                                type = ItemActionType.Call,
                                Position = 4
                            }
                        }
                    }
                }
            };
            return dic;
        }
    }
}
