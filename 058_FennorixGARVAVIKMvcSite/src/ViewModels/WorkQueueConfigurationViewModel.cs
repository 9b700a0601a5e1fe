/*
 * Builds the work queue settings form as a list of property descriptors spread over five named
 * groups, which the base form model renders. A single counter gives each property, the inner
 * validity group and the container a rising order value as they are created. allowEditing decides
 * whether the notification and validity fields get the Edit scope and whether saving is allowed,
 * while the users' permission table is always SimpleEdit. The member selector and the validity
 * container are not added to the list directly but live inside complex checkboxes that show or
 * hide them. Groups, properties and the save flag are assigned only after every property is built.
 */
using Newtonsoft.Json.Linq;
using Fennorix.Mvc.Configuration;
using Fennorix.Mvc.Helpers;
using Fennorix.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Helpers;
using Fennorix.GARVAVIK.Mvc.Models;
using Fennorix.GARVAVIK.Models;
using Fennorix.Security;
using Qframework.Common;
using Qframework.Mvc.Configuration;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Qframework.Web.Mvc.Models.CustomProperties.External;
using Qframework.Web.Mvc.Models.CustomProperties.Grid;
using Qframework.Web.Mvc.Security;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using System.Web.Configuration;
using System.Web.Mvc;
using SiteResources = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels
{
    public class WorkQueueConfigurationViewModel : Qframework.Web.Mvc.Models.SimpleFormModel
    {

        #region initialization
        /// <summary>
        /// Takes the stored settings, a name for the header, each user's precomputed View, Manage
        /// and Sign rights, and two flags: allowEditing for general fields and saving, and
        /// allowEditSecurityRoles for the role permissions.
        /// </summary>
        public WorkQueueConfigurationViewModel(
            WorkQueueConfigurationModel model,
            string nodeName,
            List<UserWorkQueuePermissionViewModel> usersOperations,
            bool allowEditing,
            bool allowEditSecurityRoles
            )
        {
            HeaderIconClass = "ion-ios-download-outline";

            // Shared order counter, raised once per created item. Traced through, NodeName gets 0,
            // NodeId 1, Security 2, the users table 3, the notification checkboxes 4 to 6, the
            // member selector 7, DefinesMembersToNotify 8, ValidFrom 9, ValidTo 10, the inner
            // validity group 11, its container 12 and DefinesValidity 13.
            int i = 0;

            List<PropertyModel> properties = new List<PropertyModel>();

            Dictionary<string, FormGroupModel> frmGroups = new Dictionary<string, FormGroupModel>();

            // The header text is read from the property named NodeName built below, so both names
            // must match.
            this.HeaderPropertyName = "NodeName";

            // Group order values run from -1 for the untitled main group up to 3 for Advanced, and
            // each key must equal the group name that properties pass in.
            frmGroups.Add("MainGroup", new FormGroupModel(-1, "MainGroup", string.Empty));
            frmGroups.Add(Qframework.Web.Mvc.Models.CustomProperties.TabsProperty.SecurityGroup, new FormGroupModel(0, Qframework.Web.Mvc.Models.CustomProperties.TabsProperty.SecurityGroup, SiteResources.Security));
            frmGroups.Add("Permissions", new FormGroupModel(1, "Permissions", SiteResources.Permissions));
            frmGroups.Add("Notifications", new FormGroupModel(2, "Notifications", SiteResources.Notifications));
            frmGroups.Add("Advanced", new FormGroupModel(3, "Advanced", SiteResources.Advanced));

            // With allowEditing false, fields get only SimpleEdit; with true, they get the
            // SimpleEdit and Edit flags combined.
            ItemScope editableScope = allowEditing ? ItemScope.SimpleEdit | ItemScope.Edit : ItemScope.SimpleEdit;

            var nodeNameProperty = Qframework.Web.Mvc.PropertiesHelper.CreateProperty("NodeName", string.Empty, "MainGroup",
                i++, ItemScope.SimpleEdit, string.Format(SiteResources.WorkQueuePropertiesOf, nodeName));
            // The property is hidden by inline style because its value only feeds the header: for
            // a nodeName of Inbox, it holds the WorkQueuePropertiesOf resource formatted with
            // Inbox.
            nodeNameProperty.HtmlAttributes = new Dictionary<string, object> { { "style", "display:none" } };
            properties.Add(nodeNameProperty);

            // The node id is kept as a hidden value in the security group, and the same id string
            // is passed to the security settings property below.
            properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateProperty("NodeId", string.Empty, TabsProperty.SecurityGroup,
                i++, ItemScope.Hidden, model.NodeId.ToString()));

            // Role permissions take Edit only when allowEditSecurityRoles is true, unlike the
            // notification and validity fields, which follow editableScope.
            properties.Add(GARVAVIKPropertiesHelper.CreateSecuritySettingsProperty("Security", Qframework.Web.Mvc.Properties.Resources.PermissionsForRolesOrOrganizationMembers, TabsProperty.SecurityGroup,
                i++, allowEditSecurityRoles ? ItemScope.SimpleEdit | ItemScope.Edit : ItemScope.SimpleEdit,
                model.SecurityRoles,
                new List<PermissionItem>
                {
                    new PermissionItem (WorkQueueOperation.View.ToString(),GlobalizationHelper.GetFriendlyName(WorkQueueOperation.View) ),
                    new PermissionItem (WorkQueueOperation.Manage.ToString(),GlobalizationHelper.GetFriendlyName(WorkQueueOperation.Manage)),
                    new PermissionItem (WorkQueueOperation.Sign.ToString(),GlobalizationHelper.GetFriendlyName(WorkQueueOperation.Sign)),
                },
                new PermissionItem(WorkQueueOperation.View.ToString(), GlobalizationHelper.GetFriendlyName(WorkQueueOperation.View) ),
                model.NodeId.ToString(), false, true
                ));

            // The table's scope ignores both flags and is always SimpleEdit.
            var usersTableProperty = GARVAVIKPropertiesHelper.CreateTableProperty("Permissions", SiteResources.UsersEffectivePermissionsOnWorkQueue, "Permissions",
                i++, ItemScope.SimpleEdit);

            // Search, paging and client-side pagination are switched on, but only the Name column
            // is marked searchable.
            usersTableProperty.ShowSearch = true;
            usersTableProperty.ClientPagination = true;
            usersTableProperty.ShowPagination = true;

            usersTableProperty.Columns.Add(new ColumnModel
            {
                Field = "Name",
                Title = Qframework.Web.Mvc.Properties.Resources.User,
                Searchable = true,
                Formatter = "userFormatter",
                Width = "30%"
            });

            // Each operation column's Field is the WorkQueueOperation name, which must equal the
            // keys built in DataList below for the cells to bind.
            usersTableProperty.Columns.Add(new ColumnModel
            {
                Field = WorkQueueOperation.View.ToString(),
                Title = SiteResources.Visualize,
                Align = "center",
                Searchable = false,
                Formatter = "operationFormatter",
                Width = "10%"
            });

            usersTableProperty.Columns.Add(new ColumnModel
            {
                Field = WorkQueueOperation.Manage.ToString(),
                Title = SiteResources.Actuate,
                Align = "center",
                Searchable = false,
                Formatter = "operationFormatter",
                Width = "10%"
            });

            usersTableProperty.Columns.Add(new ColumnModel
            {
                Field = WorkQueueOperation.Sign.ToString(),
                Title = SiteResources.Sign,
                Align = "center",
                Searchable = false,
                Formatter = "operationFormatter",
                Width = "10%"
            });

            // Each user becomes one row dictionary, with the model's Visualize, Actuate and Sign
            // flags stored under the View, Manage and Sign names that the columns use. An empty
            // usersOperations list gives an empty table.
            usersTableProperty.DataList = usersOperations.Select(e => new Dictionary<string, object>
                {
                    { "Name", e.Name},
                    {WorkQueueOperation.View.ToString(), e.Visualize},
                    {WorkQueueOperation.Manage.ToString(), e.Actuate},
                    {WorkQueueOperation.Sign.ToString(), e.Sign}
                }).ToList();

            properties.Add(usersTableProperty);

            // The three notification checkboxes show the stored flags and follow editableScope.
            properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateCheckBoxProperty("NotifiesNewTasks", SiteResources.NotifiesNewTasks, "Notifications", i++, editableScope, model.NotifiesNewTasks));
            properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateCheckBoxProperty("NotifiesTimeActions", SiteResources.NotifiesTimeActions, "Notifications", i++, editableScope, model.NotifiesTimeActions));
            properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateCheckBoxProperty("NotifiesSignature", SiteResources.NotifiesSignatureOfTasks, "Notifications", i++, editableScope, model.NotifiesSignature));


            // Options for the member selector come from the stored members, sorted by name.
            List<SelectListItem> membersToNotify = new List<SelectListItem>();
            foreach (var member in model.MembersToNotify.OrderBy(e => e.Name))
            {
                // Value joins id and member type with a pipe, so id 12 gives 12| followed by the
                // type's text; every stored member starts as selected.
                var item = new SelectListItem
                {
                    Value = string.Format("{0}|{1}", member.Id, member.SecurityMemberType),
                    Text = Fennorix.GARVAVIK.Mvc.Site.Helpers.ViewModelHelper.GetMemberDescription(member, false),
                    Selected = true
                };

                membersToNotify.Add(item);
            }

            // The selector is not added to properties; it is nested inside DefinesMembersToNotify
            // below and looks up further members at the GetSecurityMembersWithName address,
            // resolved from the application root.
            PropertyModel notifytoselector = Qframework.Web.Mvc.PropertiesHelper.CreateGenericSelectorProperty(
                "MembersToNotify", string.Empty, "Notifications",
                membersToNotify,
                i++,
                editableScope,
                VirtualPathUtility.ToAbsolute("~/Lists/GetSecurityMembersWithName"),
                true,
                false,
                string.Empty,
                true
                );

            // The complex checkbox holds the selector as its subcomponent, and its checked state
            // comes from the stored DefinesMembersToNotify flag.
            properties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateComplexCheckBoxProperty("DefinesMembersToNotify", SiteResources.DefinesAddresseesToNotify, "Notifications",
                                    i++, editableScope, false, model.DefinesMembersToNotify, notifytoselector, false, true
                                 ));



            // Today's date and the user's time zone preference feed the date defaults and both
            // pickers below.
            DateTime today = LocalizeDateTimeZoneHelper.TodayLocalizedInUTC();
            string timeZoneId = UserTimeZoneInfo.GetTimeZonePreference();
            string definesValidityTabGroup = "DefinesValidity";

            List<PropertyModel> validityPeriodProperties = new List<PropertyModel>();


            // When DefinesValidity is true, ValidFrom and ValidTo must both have values, or .Value
            // throws; otherwise an editable form defaults each date to today and a read-only one
            // leaves it empty.
            validityPeriodProperties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateDateTimePickerProperty("ValidFrom", SiteResources.ValidFrom + ":", definesValidityTabGroup,
                    i++, editableScope,
                    model.DefinesValidity ? model.ValidFrom.Value.UtcDateTime : (allowEditing ? today : (DateTime?)null),
                    false, false, false, false, true, timeZoneId
                    ));

            validityPeriodProperties.Add(Qframework.Web.Mvc.PropertiesHelper.CreateDateTimePickerProperty("ValidTo", SiteResources.ValidTo + ":", definesValidityTabGroup,
                    i++, editableScope,
                    model.DefinesValidity ? model.ValidTo.Value.UtcDateTime : (allowEditing ? today : (DateTime?)null),
                    false, false, false, false, true, timeZoneId
                    ));

            // The container carries its own group dictionary with the single DefinesValidity group
            // that both date pickers name.
            Dictionary<string, FormGroupModel> validityGroups = new Dictionary<string, FormGroupModel>
            {
                 {
                    definesValidityTabGroup,
                    new FormGroupModel(
                    i++,
                    definesValidityTabGroup,
                    ""
                    ) }
            };

            // The pickers sit in a container under Advanced, which is then nested in the
            // DefinesValidity checkbox instead of being added to properties.
            PropertiesContainerModel validityPeriod = Qframework.Web.Mvc.PropertiesHelper.CreatePropertiesContainerProperty("ValidityPeriod", string.Empty,
                                     "Advanced", i++, editableScope, validityPeriodProperties, validityGroups);

            var definesValidity = Qframework.Web.Mvc.PropertiesHelper.CreateComplexCheckBoxProperty("DefinesValidity", SiteResources.DefinesPeriodOfValidity,
                "Advanced", i++, editableScope, false, model.DefinesValidity, validityPeriod, false, true);
            // HideSubcomponentOnBlock is set only for the validity checkbox, not for the members
            // checkbox.
            definesValidity.HideSubcomponentOnBlock = true;

            properties.Add(definesValidity);

            // Saving is allowed exactly when allowEditing is true, whatever allowEditSecurityRoles
            // is.
            AllowSave = allowEditing;
            this.Properties = properties;
            Groups = frmGroups;

            ModuleName = GARVAVIKPropertiesHelper.WorkQueueGroupName;
        }
        #endregion
    }
}
