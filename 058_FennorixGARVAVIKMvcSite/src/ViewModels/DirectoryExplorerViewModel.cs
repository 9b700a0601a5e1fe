using Fennorix.BusinessLayer.Models.Security;
using Fennorix.GARVAVIK.Mvc.Helpers;
using Fennorix.GARVAVIK.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Models.Components;
using Fennorix.GARVAVIK.Mvc.Models.LDAP;
using Fennorix.GARVAVIK.Mvc.Site.Properties;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    /// <summary>
    /// Represents a page showing a directory explorer viewModel
    /// </summary>
    public class DirectoryExplorerViewModel : SimpleFormModel
    {
        #region Constructors

        /// <summary>
        /// Creates a new directory explorer view model instance using an element from the directory tree structure in LDAP, as well as its user schema (organization)
        /// </summary>
        /// <param name="securityProviders">The list of security providers configured in the whole application</param>
        /// <param name="model">The directory explorer model with the full LDAP directory or the directory with the user table (or both)</param>
        /// <param name="nodeId">If the option for importing new users from LDAP to a specified node is selected, then the specified node in the directory tree will be sent as parameter</param>
        public DirectoryExplorerViewModel(List<SecurityProviderModel> securityProviders, DirectoryExplorerModel model, Guid? nodeId)
        {
            //set the control properties
            AllowSave = true;
            // A model without the user table is the plain directory tree, so it collapses; with
            // the table the form is always shown expanded.
            AllowCollapse = !model.IncludesUserTable;
            ShowExpanded = !AllowCollapse;
            HeaderPropertyName = ModelPropertiesNames.Name;

            //set the header icon below the string "Directory Explorer". If the model cannot be collapsed, it represents a directory tree with all the elements, therefore, a network Icon is shown; otherwise
            //the user or group icon is shown. Since the two types of required properties can show all the users, all the groups or both of them, the user icon followed by the groupd icon class is added as part
            //of the header class, in order to show both
            HeaderIconClass = (AllowCollapse ? IconClasses.User : IconClasses.Network) + " " + IconClasses.Group;

            // Running tab order shared by every property built below; each one takes the next
            // value, so adding or moving a property shifts the order of those after it.
            var i = 0;
            Groups.Add(Resources.General, new FormGroupModel((int)FormGroupModel.FormGroupNames.General, Resources.General, string.Empty));
            Groups.Add(Resources.MainInformation, new FormGroupModel((int)FormGroupModel.FormGroupNames.MainInformation, Resources.MainInformation, string.Empty));
            // With no item name the header reads as the plain explorer title; otherwise it names
            // the target item, as a user receiving imported data or as a node receiving imported
            // users.
            var nameProperty = PropertiesHelper.CreateProperty(ModelPropertiesNames.Name, string.Empty, Resources.General, i++, ItemScope.Header, string.IsNullOrEmpty(model.ItemName) ? Resources.DirectoryExplorer : (model.IsUserSelect ? string.Format(Resources.ImportDataToUser, model.ItemName) : string.Format(Resources.ImportUsersToNode, model.ItemName)));
            nameProperty.HtmlAttributes = new Dictionary<string, object> { { HtmlAttributeKeys.HTML_ATTRIBUTE_KEY_CLASS, HtmlAttributeValues.HTML_ATTRIBUTE_VALUE_TEXT_BOLD } };
            var idProperty = PropertiesHelper.CreateProperty(ModelPropertiesNames.Id, string.Empty, Resources.MainInformation, i++, ItemScope.Edition, model.ItemId.ToString());
            // Only here is nodeId dereferenced, and only when a node id was passed for a model
            // that is not a user select.
            if (!model.IsUserSelect && nodeId.HasValue)
            {
                //if the model is for the selection of users to be imported in specific organization unit, the node id is sent and set as hidden field
                Properties.Add(PropertiesHelper.CreateProperty(ModelPropertiesNames.NodeId, string.Empty, Resources.MainInformation, i++, ItemScope.Edition, nodeId.Value.ToString()));
            }

            // The tree-only form validates that a directory element was picked; the table form
            // validates users, asking for exactly one in single selection and at least one
            // otherwise.
            string errorMessage = Resources.YouMustSelectADirectoryElement;
            if (!AllowCollapse)
            {
                errorMessage = model.SingleSelection ? Resources.YouMustSelectAUser : Resources.YouMustSelectAtLeastOneUser;
            }
            var ldapSelector = new LDAPSelectorModel
            {
                Name = ModelPropertiesNames.DirectoryExplorer,
                RenderLabel = false,
                GroupName = Resources.MainInformation,
                TabOrder = i++,
                Scope = ItemScope.View,
                GARVAVIKControlType = GARVAVIKControlType.LDAPSelector,
                OnlyTree = AllowCollapse,     //when the tree can collapse, it should only contain the directory tree (without organizational unit table)
                SingleUserSelect = model.SingleSelection,
                SecurityProviders = securityProviders,        //the security providers required for showing the users        
                HtmlAttributes = new Dictionary<string, object>{{ HtmlAttributeKeys.HTML_ATTRIBUTE_KEY_VALIDATION_MESSAGE, errorMessage }},
                IsUserDataImport = model.IsUserSelect
            };

            //creates the tree that shows the whole directory or the user organization units
            var treeTypes = new Dictionary<string, Dictionary<string, object>>
            {
                { Constants.NODE_TYPE_ORGANIZATIONAL_UNIT, new Dictionary<string, object>{ { HtmlAttributeKeys.HTML_ATTRIBUTE_KEY_CLASS, CssClassNames.TREE_NODE_BOLD } } },
                { Constants.NODE_TYPE_GROUP, new Dictionary<string, object>{ { HtmlAttributeKeys.HTML_ATTRIBUTE_KEY_CLASS, CssClassNames.TREE_NODE_ITALIC } } }
            };
            // In table mode the tree and user table share a row, the tree taking 5 of 12 grid
            // columns from the small breakpoint up and the table the other 7 (3 and 9 on medium, 2
            // and 10 on large); in tree-only mode the tree gets no column class.
            ldapSelector.TreeModel = new TreeModel
            {
                Options = new TreeModelOptions
                {
                    Types = treeTypes
                },
                Scope = ItemScope.Transaction,
                ExtendedControlType = ExtendedControlType.Tree,
                RenderLabel = false,
                Name = Constants.CONTAINER_TREE,
                ContainerCssClasses = AllowCollapse ? string.Empty : CssClassNames.COL_XS_12_SM_5_MD_3_LG_2
            };

            // The user table, the selection box and the update checkbox exist only when the model
            // includes the user table.
            if (!AllowCollapse)
            {
                //when only the organizational units (there is a users schema in LDAP), then the user table and the selector of users from the list are created, with the components that show this information
                var userTable = GARVAVIKPropertiesHelper.CreateTableProperty(Constants.CONTAINER_USER_TABLE, string.Empty, Resources.MainInformation, 0, ItemScope.Transaction);
                // Matches the width left beside the tree, so the two fill the 12-column row.
                userTable.ContainerCssClasses = CssClassNames.COL_XS_12_SM_7_MD_9_LG_10;
                // Checkbox column that drives row selection.
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Selected,
                    Title = string.Empty,
                    Checkbox = true
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Type,
                    Title = string.Empty,
                    Formatter = FormatterNames.ViewTypeIcon,
                    Align = TableTextAlignment.Center,
                    Searchable = false,
                    Sortable = true
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Name,
                    Title = Qframework.Web.Mvc.Properties.Resources.Name,
                    Formatter = FormatterNames.ColumnNameFormatter
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Description,
                    Title = Qframework.Web.Mvc.Properties.Resources.Description,
                    Formatter = FormatterNames.ColumnDescriptionFormatter
                });
                // The hidden columns below carry the user data for each row without showing it;
                // being unsearchable, they do not take part in the table search.
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Email,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Nickname,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Address,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.PostalCode,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.City,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ModelPropertiesNames.NodeId,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.DistinguishedName,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Employee_id,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.LoginName,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Picture,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.MainEmail,
                    Visible = false,
                    Searchable = false
                });
                userTable.Columns.Add(new ColumnModel
                {
                    Field = ColumnNames.Id,
                    Visible = false,
                    Searchable = false
                });
                userTable.ShowPagination = true;
                userTable.ShowSearch = true;
                // The context menu is offered only when several users can be chosen.
                userTable.WithContextMenu = !model.SingleSelection;
                userTable.SingleSelect = model.SingleSelection;
                // Single selection picks a user by double-click; multiple selection reacts to each
                // row selection.
                userTable.EventForCallingDefaultAction = model.SingleSelection ? Events.ChangeEventDirectoryExplorerDoubleClick : Events.ChangeEventDirectoryExplorerRowSelection;

                // MaxElements 1 caps the single-selection box at one user; 0 is used for the
                // multi-selection case together with AllowMultipleElements.
                var userSelection = new GenericSelectorModel
                {
                    Name = ModelPropertiesNames.UserSelection,
                    RenderLabel = false,
                    GroupName = Resources.MainInformation,
                    TabOrder = i++,
                    Scope = ItemScope.Transaction,
                    ExtendedControlType = ExtendedControlType.ItemSelector,
                    MaxElements = model.SingleSelection ? 1 : 0,
                    AllowMultipleElements = !model.SingleSelection,
                    Placeholder = Resources.SelectUsersFromTheList,
                    RemoveAllowed = true,
                    ContainerCssClasses = CssClassNames.COL_XS_12_SM_7_MD_9_LG_10
                };

                // Attached to the selector so the table and selection box render as part of it.
                ldapSelector.UserTableModel = userTable;
                ldapSelector.UserSelectionModel = userSelection;

                //when a user is imported, the create checkbox property is added, with the option of updating existing users. If a single user is selected, the option is always checked
                var update = PropertiesHelper.CreateCheckBoxProperty(ModelPropertiesNames.Update, Resources.UpdateExistingUsers, Resources.MainInformation, i++, ItemScope.Transaction);
                // With several users the administrator decides whether existing users are updated.
                if (!model.SingleSelection)
                {
                    update.Scope = ItemScope.Transaction;
                }
                else
                {
                    // With a single user the option is forced to true and moved to Edition scope,
                    // as the id and node id fields are.
                    update.Scope = ItemScope.Edition;
                    update.Value = true.ToString();
                }

                Properties.Add(update);
            }

            // Added after the optional node id and update fields, so Properties holds them in that
            // order.
            Properties.Add(idProperty);
            Properties.Add(nameProperty);
            Properties.Add(ldapSelector);

            ModuleName = Modules.DirectoryExplorer;
        }

        #endregion
    }
}
