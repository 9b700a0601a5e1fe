/*
 * Builds the tenant list screen as one sortable, paged and searchable table inside a center panel
 * titled with the tenants resource. The constructor records whether the user may manage
 * configuration and then calls AddTables. AddTables combines three pieces: the column definitions,
 * one row dictionary per tenant, and the menu actions. The management flag is the only state these
 * steps share. It decides the table's default action and whether the add, edit, delete, enable and
 * disable actions exist at all.
 */
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Fennorix.BusinessLayer.Messages.Configuration.Requests;
using Fennorix.BusinessLayer.Models.Configuration;
using Qframework.Common;
using Qframework.Common.Resources;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System.Collections.Generic;
using System.Linq;
using ViewResources = Qframework.Web.Mvc.Properties.Resources;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    public class TenantListPanel : SAMCenterPanel
    {
        #region Fields

        /// <summary>
        /// Set once in the constructor and read later by AddTables and GetMenuActions.
        /// </summary>
        bool userCanManageConfiguration;

        #endregion

        #region Constructors

        public TenantListPanel(List<TenantModel> tenants, bool userCanManageConfiguration) : base(Resources.Tenants)
        {
            // Must be assigned before AddTables runs, because the default action and the menu
            // actions are both read from this flag during that call.
            this.userCanManageConfiguration = userCanManageConfiguration;
            // The table is placed on tab index 1.
            AddTables(tenants, 1);
        }

        #endregion

        #region Module properties

        public override string ModuleName
        {
            get { return GeneralConstants.ModuleName; }
        }

        #endregion

        #region Private Methods

        void AddTables(List<TenantModel> tenants, int tableTabIndex)
        {
            List<ColumnModel> tableModel = GetColumModelList();
            List<Dictionary<string, object>> dataList = GetTableDataList(tenants);
            Dictionary<string, Dictionary<string, ItemActionModel>> menuActions = GetMenuActions();
            // The tenant id column is passed as the row key, together with the columns, rows and
            // menu actions built just above.
            TablePropertyModel tableProperty = SAMPropertiesHelper.CreateTableProperty(TenantColumns.Id, string.Empty, GeneralColumns.General, tableTabIndex, ItemScope.Node, menuActions, tableModel, dataList);
            tableProperty.SortName = TenantColumns.Name;
            tableProperty.SortOrder = ColumnSortOrder.ASC;
            tableProperty.EnableDoubleClickForDefaultAction = true;
            tableProperty.EventForCallingDefaultAction = OnClickOrDoubleClick.Click;
            tableProperty.ShowColumns = true;
            tableProperty.ShowPagination = true;
            // With a page size of 50, a list of 120 tenants is shown as three pages of 50, 50 and
            // 20.
            tableProperty.PageSize = 50;
            tableProperty.ShowSearch = true;
            // The Active column, filled from IsActive, serves as the row status column.
            tableProperty.StatusColumn = TenantColumns.Active;
            // A click or double-click on a row triggers Edit when the user may manage
            // configuration and View otherwise. This matches the edit context action, which
            // GetMenuActions adds only in that same case.
            tableProperty.DefaultAction = userCanManageConfiguration ? DefaultActionType.Edit : DefaultActionType.View;

            Properties.Add(tableProperty);
        }

        List<ColumnModel> GetColumModelList()
        {
            // Column ids line up with the keys that GetTableDataList writes into each row. The
            // Type column is hidden but still present. Id starts hidden and is the only column
            // marked switchable; the named data columns are marked not switchable.
            List<ColumnModel> tableModel = new List<ColumnModel>()
            {
                TablePropertyModel.CreateStateColumn(null),
                TablePropertyModel.CreateHiddenColumnModel(TenantColumns.Type),
                new ColumnModel(GeneralColumns.Name, Resources.TenantName, GeneralConstants.FilterControlInput)
                {
                    Switchable = false
                },
                new ColumnModel(TenantColumns.Active, Resources.Active, GeneralConstants.FilterControlCheckbox)
                {
                    Switchable = false
                },
                new ColumnModel(TenantColumns.CreatedDate, Resources.CreationDate, GeneralConstants.FilterControlDate)
                {
                    Sorter = ColumnSortKind.Date,
                    Switchable = false
                },
                new ColumnModel(TenantColumns.Id, Resources.Id,GeneralConstants.FilterControlInput)
                {
                    Switchable = true,
                    Visible = false
                },
            };

            return tableModel;
        }

        /// <summary>
        /// Static, so it needs no panel instance. Each tenant becomes one dictionary, so an empty
        /// list gives an empty table, and a null list makes Select throw ArgumentNullException.
        /// Type is stored as its enum name. The creation date is stored as text in the universal
        /// sortable format, which feeds the Date sorter of that column.
        /// </summary>
        public static List<Dictionary<string, object>> GetTableDataList(List<TenantModel> tenants)
        {
            return tenants.Select(x => new Dictionary<string, object>
            {
                { TenantColumns.Id, x.Id },
                { TenantColumns.Name, x.Name },
                { TenantColumns.Type, x.Type.ToString() },
                { TenantColumns.Active, x.IsActive },
                { TenantColumns.CreatedDate, x.CreationDate.ToString(GeneralConstants.UniversalDateSortableFormat) }
            }).ToList();
        }


        /// <summary>
        /// Returns menu groups keyed by location name, each holding actions keyed by action name.
        /// Every user gets the view action in the context menu, and the rest is added only when the
        /// management flag is set. A new dictionary is built on every call, so the Add calls below
        /// never meet an existing key.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> GetMenuActions()
        {
            Dictionary<string, Dictionary<string, ItemActionModel>> menuActions = new Dictionary<string, Dictionary<string, ItemActionModel>>()
            {
                {"contextmenu", new Dictionary<string, ItemActionModel>()
                    {
                        {"view", new ItemActionModel()
                            {
                                AppliesToOnlyOne = true,
                                Description = ViewResources.View,
                                IconClass = GeneralIcons.Preview,
                                KeepAlways = false,
                                Position = 1,
                                type = ItemActionType.ServerSide
                            }
                        }
                    }
                }
            };

            // Without the flag, the result holds exactly one group with one action.
            if (userCanManageConfiguration)
            {
                // The add action sits in the dropdown group and is marked KeepAlways; unlike the
                // row actions, it does not set AppliesToOnlyOne.
                menuActions.Add("dropdown", new Dictionary<string, ItemActionModel>()
                {
                    {"new", new ItemActionModel()
                        {
                            Description = ViewResources.Add,
                            IconClass = GeneralIcons.Add,
                            KeepAlways = true,
                            Name = "new",
                            Position = 0,
                            type = ItemActionType.ServerSide
                        }
                    }
                });
                menuActions["contextmenu"].Add("edit", new ItemActionModel()
                    {
                        AppliesToOnlyOne = true,
                        Description = ViewResources.Edit,
                        IconClass = GeneralIcons.Edit,
                        KeepAlways = false,
                        Position = 2,
                        type = ItemActionType.ServerSide
                    });
                menuActions["contextmenu"].Add("delete", new ItemActionModel()
                {
                    AppliesToOnlyOne = true,
                    Description = ViewResources.Delete,
                    IconClass = GeneralIcons.Delete,
                    KeepAlways = false,
                    type = ItemActionType.ServerSide,
                    Position = 3
                });
                // The keys are crossed as written: the group named disable holds the enable
                // action, and the group named enable holds the disable action.
                menuActions.Add("disable", new Dictionary<string, ItemActionModel>()
                {
                    {"enable", new ItemActionModel()
                        {
                            AppliesToOnlyOne = true,
                            Description = Resources.Enable,
                            IconClass = GeneralIcons.Enable,
                            KeepAlways = false,
                            Position = 3,
                            type = ItemActionType.ServerSide
                        }
                    }
                });
                menuActions.Add("enable", new Dictionary<string, ItemActionModel>()
                {
                    {"disable", new ItemActionModel()
                        {
                            AppliesToOnlyOne = true,
                            Description = Resources.Disable,
                            IconClass = GeneralIcons.Disable,
                            KeepAlways = false,
                            Position = 4,
                            type = ItemActionType.ServerSide
                        }
                    }
                });
            }

            return menuActions;
        }

        #endregion
    }
}
