/*
 * Builds the notification-sender list panel as a single table property whose columns, rows and row
 * actions come from a list of sender models and a default-tenant flag. The constructor stores the
 * flag first, then builds the table, because both the action set and the double-click default
 * action read that flag. With the flag set, users get Add, Edit and Delete; without it they get
 * Configure instead. SetReadOnlyMode later replaces every action group on the table with a lone
 * View action.
 */
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.SAM.Mvc.Helpers;
using Fennorix.SAM.Mvc.Site.Properties;
using Fennorix.SAM.Mvc.Site.ViewModels.Secondaries;
using Fennorix.SAM.Mvc.ViewModels.Panels;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using ColumnModel = Qframework.Web.Mvc.Models.CustomProperties.ColumnModel;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// Center panel listing notification senders; its module name maps it to the notification
    /// senders secondary.
    /// </summary>
    public class NotificationSenderListPanel : SAMCenterPanel
    {
        #region Fields
        /// <summary>
        /// Set once by SetPageSize from the constructor's isDefaultTenant argument; it chooses
        /// between the Add/Edit/Delete action set and the Configure action set.
        /// </summary>
        bool canAddNotificationSendersInDefaultTenant;
        #endregion

        #region Constructors
        /// <summary>
        /// Throws if notificationSenders is null, because CreateDataRows calls LINQ Select on it;
        /// an empty list gives a table with no rows.
        /// </summary>
        public NotificationSenderListPanel(List<NotificationSenderModel> notificationSenders, bool isDefaultTenant)
            : base(Resources.NotificationSenders)
        {
            var _notificationSenders = notificationSenders;
            var _isDefaultTenant = isDefaultTenant;
            // Passed to CreateTableProperty as the table's page size.
            const int defaultPageSize = 1;
            // Must run before CreateTableSection, since CreateActions and the DefaultAction choice
            // read the flag this sets.
            SetPageSize(_isDefaultTenant);
            CreateTableSection(_notificationSenders, defaultPageSize);
            // The panel's model object is the tenant flag itself, not the sender list.
            this.ModelObject = isDefaultTenant;
        }
        #endregion

        #region Properties

        #region Public
        /// <summary>
        /// Gets the name of the module.
        /// </summary>
        /// <value>
        /// The name of the module.
        /// </value>
        public override string ModuleName => SecondaryNames.NotificationSenders;

        /// <summary>
        /// Read-only view of the flag, used by CreateActions and by the DefaultAction choice in
        /// CreateTableSection.
        /// </summary>
        bool CanAddNotificationSendersInDefaultTenant => canAddNotificationSendersInDefaultTenant;

        #endregion

        #endregion

        #region Private Methods
        /// <summary>
        /// Only copies the flag into canAddNotificationSendersInDefaultTenant; it does not touch
        /// any page size.
        /// </summary>
        private void SetPageSize(bool isDefaultTenant)
        {
            this.canAddNotificationSendersInDefaultTenant = isDefaultTenant;
        }

        /// <summary>
        /// Creates the table section, with columns and rows.
        /// </summary>
        /// <param name="notificationSenders">The notification senders.</param>
        /// <param name="pageSize">Size of the page.</param>
        private void CreateTableSection(List<NotificationSenderModel> notificationSenders, int pageSize)
        {
            //Columns
            var tableColumns = CreateColumns();

            //Data rows
            var tableData = CreateDataRows(notificationSenders);

            //Available Actions.
            var customActions = CreateActions();

            // The name argument here is the same resource string SetReadOnlyMode matches on to
            // find this table again.
            var notificationSendersTableProperty = SAMPropertiesHelper.CreateTableProperty(
                Resources.NotificationSenders,
                string.Empty,
                AccessLevelActions.AccessRead,
                pageSize,
                ItemScope.List,
                customActions,
                tableColumns,
                tableData);

            // Double-clicking a row fires the action named by DefaultAction below.
            notificationSendersTableProperty.EnableDoubleClickForDefaultAction = true;
            notificationSendersTableProperty.EventForCallingDefaultAction = UIHelper.DOUBLE_CLICK_EVENT;
            // Initial sort is by the Name column, descending.
            notificationSendersTableProperty.SortName = TableConstants.Name;
            notificationSendersTableProperty.SortOrder = TableConstants.Desc;
            // The Active value of each row, filled from the model's Enabled flag, is the table's
            // status column.
            notificationSendersTableProperty.StatusColumn = TableConstants.Active;
            // The default action matches a selection action CreateActions adds: Edit for the
            // default tenant, otherwise Configure.
            notificationSendersTableProperty.DefaultAction = CanAddNotificationSendersInDefaultTenant ? UIHelper.EDIT : UIHelper.CONFIGURE;

            // The panel holds this one table property, which SetReadOnlyMode later looks up by
            // name.
            Properties.Add(notificationSendersTableProperty);
        }

        /// <summary>
        /// Creates the columns.
        /// </summary>
        /// <returns></returns>
        private List<ColumnModel> CreateColumns()
        {
            // Column keys match the keys CreateDataRows puts in each row; the hidden RecordId
            // column carries the sender Id for the row actions.
            return new List<ColumnModel>()
            {
                TablePropertyModel.CreateStateColumn(TableConstants.Row_Status_Indicator),

                new ColumnModel(TableConstants.Name, Resources.ServiceName, TableConstants.Width25),
                new ColumnModel(TableConstants.Type, Qframework.Web.Mvc.Properties.Resources.Type, TableConstants.Width25) { Sorter = TableConstants.TextSorter },
                new ColumnModel(TableConstants.Active, Resources.Active, TableConstants.Width25),

                TablePropertyModel.CreateHiddenColumnModel(TableConstants.RecordId)
            };
        }

        /// <summary>
        /// Creates the data rows.
        /// </summary>
        private List<Dictionary<string, object>> CreateDataRows(List<NotificationSenderModel> notificationSenders)
        {
            // One dictionary per sender, in list order; Type is stored as its ToString text, which
            // the Type column sorts as text.
            return notificationSenders.Select(c => new Dictionary<string, object>()
            {
                { TableConstants.RecordId, c.Id },
                { TableConstants.Type, c.Type.ToString() },
                { TableConstants.Active, c.Enabled },
                { TableConstants.Name, c.ServiceName }
            }).ToList();
        }

        /// <summary>
        /// Creates the actions.
        /// </summary>
        private Dictionary<string, Dictionary<string, ItemActionModel>> CreateActions()
        {
            // Base groups present for every tenant: View at position 1, Enable at 4, Disable at 5,
            // each applying to exactly one selected row.
            var customActions = new Dictionary<string, Dictionary<string, ItemActionModel>>
            {
                {
                    TableConstants.SelectionActions, new Dictionary<string, ItemActionModel>
                    {
                        {
                            UIHelper.VIEW, new ItemActionModel
                            {
                                AppliesToOnlyOne = true, Description = Qframework.Web.Mvc.Properties.Resources.View,
                                IconClass = UIHelper.VIEW_OUTLINE_ICON, KeepAlways = false, Type = ItemActionType.Resource, Position = 1
                            }
                        }
                    }
                },
                {
                    TableConstants.EnableAction, new Dictionary<string, ItemActionModel>
                    {
                        {
                            UIHelper.ENABLE, new ItemActionModel
                            {
                                AppliesToOnlyOne = true, Description = Resources.Enable, IconClass = UIHelper.CHECK_CIRCLE_WITHOUT_COLOR_ICON, KeepAlways = false,
                                Type = ItemActionType.Resource, Position = 4
                            }
                        }
                    }
                },
                {
                    TableConstants.DisableAction, new Dictionary<string, ItemActionModel>
                    {
                        {
                            UIHelper.DISABLE, new ItemActionModel
                            {
                                AppliesToOnlyOne = true, Description = Resources.Disable, IconClass = UIHelper.MINUS_CIRCLE_WITHOUT_COLOR_ICON, KeepAlways = false,
                                Type = ItemActionType.Resource, Position = 5
                            }
                        }
                    }
                }
            };

            // Default tenant: adds a top-list Add and extends the selection group to View (1),
            // Edit (2), Delete (3).
            if (CanAddNotificationSendersInDefaultTenant)
            {
                // Add sits in its own top-list group at position 0 and, with KeepAlways set, is
                // kept regardless of row selection.
                customActions.Add(
                    TableConstants.TopListActions,
                    new Dictionary<string, ItemActionModel>
                    {
                        {
                            UIHelper.ADD, new ItemActionModel
                            {
                                Description = Qframework.Web.Mvc.Properties.Resources.Add, IconClass = UIHelper.ADD_OUTLINE_ICON, KeepAlways = true,
                                Name = UIHelper.ADD, Type = ItemActionType.Resource, Position = 0
                            }
                        }
                    });

                // Adding to SelectionActions relies on the group created above; Add would throw if
                // the EDIT key were already there.
                customActions[TableConstants.SelectionActions].Add(
                    UIHelper.EDIT, new ItemActionModel
                    {
                        AppliesToOnlyOne = true, Description = Qframework.Web.Mvc.Properties.Resources.Edit,
                        IconClass = UIHelper.EDIT_OUTLINE_ICON, KeepAlways = false, Type = ItemActionType.Resource, Position = 2
                    });

                // Delete is the only action that can apply to several selected rows; it is an
                // async request to the notification senders Web API endpoint, with its own success
                // and error messages.
                customActions[TableConstants.SelectionActions].Add(
                    UIHelper.DELETE, new ItemActionModel
                    {
                        AppliesToOnlyOne = false, Description = Qframework.Web.Mvc.Properties.Resources.Delete,
                        IconClass = UIHelper.DELETE_OUTLINE_ICON, KeepAlways = false, Url = WebApiConstants.NotificationSenders,
                        Type = ItemActionType.AsyncRequest, SuccessMessage = Resources.NotificationSendersHaveBeenDeletedSuccessfully,
                        ErrorMessage = Resources.ErrorDeletingNotificationSenders, Position = 3
                    });

            }
            else
            {
                // For other tenants, Configure takes position 2, the slot Edit uses in the default
                // tenant, and is the double-click default action.
                customActions[TableConstants.SelectionActions].Add(
                    UIHelper.CONFIGURE, new ItemActionModel
                    {
                        AppliesToOnlyOne = true, Description = Resources.Configure,
                        IconClass = UIHelper.MDI_TOOLS_ICON, KeepAlways = false, Type = ItemActionType.Resource, Position = 2
                    });
            }

            // The caller passes this dictionary into CreateTableProperty as the table's custom
            // actions.
            return customActions;
        }

        /// <summary>
        /// Sets the read-only mode.
        /// </summary>
        public override void SetReadOnlyMode()
        {
            //Selection actions
            var configurationProperty = Properties.Single(p => p.Name.Equals(Resources.NotificationSenders)) as TablePropertyModel;
            // Single throws unless exactly one property has this name; clearing drops every group,
            // so Enable, Disable, Add, Edit, Delete and Configure all go.
            configurationProperty.CustomActions.Clear();
            // Only a View selection action remains, with no Position set, unlike the View built in
            // CreateActions.
            configurationProperty.CustomActions.Add(
                TableConstants.SelectionActions, new Dictionary<string, ItemActionModel>
                {
                    {
                        UIHelper.VIEW, new ItemActionModel
                        {
                            AppliesToOnlyOne = true, Description = Qframework.Web.Mvc.Properties.Resources.View,
                            IconClass = UIHelper.VIEW_OUTLINE_ICON, KeepAlways = false, Type = ItemActionType.Resource
                        }
                    }
                });
        }
        #endregion
    }
}
