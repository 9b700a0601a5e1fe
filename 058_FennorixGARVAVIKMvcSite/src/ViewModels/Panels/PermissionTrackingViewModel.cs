/*
 * Builds a panel that cannot be saved or collapsed and shows, for one member, where each node
 * operation permission comes from. The constructor sets the panel flags and adds a header group
 * (order -1) and a filter group (order 0). It then adds a title property, a table whose rows are
 * flattened from the tracking models through the private name helpers, and a checkbox filter. Each
 * helper turns a model's source type into display text and returns an empty string for any source
 * type it does not list.
 */
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Generators;
using Qframework.Web.Mvc.Generators.CustomProperties;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Helpers;
using Fennorix.GARVAVIK.Mvc.Models.Other;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels
{
    public class PermissionTrackingViewModel : SimpleFormModel
    {
        public PermissionTrackingViewModel(List<NodeOperationTrackingModel> operationsTrackingModel, string memberName)
        {
            AllowSave = false;
            AllowCollapse = false;
            ShowExpanded = true;
            ModuleName = "NodeHierarchyModule";
            PanelType = PanelType.Simple;
            HeaderIconClass = "fa-search";
            // Each pid++ passes the current value and then increments it, so the title, table and
            // checkbox get ids 0, 1 and 2 in the order they are added.
            int pid = 0;

            HeaderPropertyName = GARVAVIKPropertyName.MainForm.ToString();

            Groups.Add(WebCorePropertyName.Group.ToString(), new FormGroupModel(-1, WebCorePropertyName.Group.ToString()));
            Groups.Add(WebCorePropertyName.FilterGroup.ToString(), new FormGroupModel(0, WebCorePropertyName.FilterGroup.ToString()));

            // The title text is the TrackPermissionsOfMember resource with memberName filled in,
            // and the data-layout-options HTML attribute is set to the AsColumn layout mode.
            Properties.Add(PropertiesHelper.CreateProperty(GARVAVIKPropertyName.MainForm.ToString(), "", WebCorePropertyName.Group.ToString(), pid++, ItemScope.Edit, String.Format(Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.TrackPermissionsOfMember, memberName))
                .With(s => s.HtmlAttributes = new Dictionary<string, object>() { { "data-layout-options", LayoutMode.AsColumn.ToString() } }));

            // Each row dictionary's keys must match the column Field names. Node, Operation,
            // SourceType, Role and Group hold display strings, and a null Node gives an empty
            // cell. AccessLevel and Inheritable keep the raw model values and take their
            // formatters from throwaway EnumMultiSelect and TwoOptions property models. Rows are
            // built once from operationsTrackingModel, so a null list throws in Select. Rows are
            // sorted by the Operation column.
            Properties.Add((TablePropertyModel)GARVAVIKPropertiesHelper.CreateTableProperty(GARVAVIKPropertyName.OperationTrackingGrid.ToString(), "", WebCorePropertyName.FilterGroup.ToString(), pid++, ItemScope.Edit)
                .With(p => p.ShowSearch = true)
                .With(p => p.EnableDoubleClickForDefaultAction = false)
                .With(p => p.ShowPagination = true)
                .With(p => p.SortName = "Operation")

                .With(p => p.CustomFilter = true)

                .With(p => p.Columns.Add(new ColumnModel() { Field = "Node", Title = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.Node, Formatter = "gridFormatter" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "Operation", Title = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.Operation, Formatter = "gridFormatter" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "AccessLevel", Title = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.AccessLevel, Formatter = (new PropertyModel() { Name = "AccessLevel", PropertyType = PropertyType.EnumMultiSelect }).GetFormatter(), Align = "center", CustomSearch = "Dropbox" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "Inheritable", Title = Qframework.Web.Mvc.Properties.Resources.Inheritable, Formatter = (new PropertyModel() { Name = "Inheritable", PropertyType = PropertyType.TwoOptions }).GetFormatter(), Align = "center" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "SourceType", Title = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.SourceType, Formatter = "gridFormatter" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "Role", Title = Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.SecurityRole, Formatter = "gridFormatter" }))
                .With(p => p.Columns.Add(new ColumnModel() { Field = "Group", Title = Qframework.Web.Mvc.Properties.Resources.Group, Formatter = "gridFormatter" }))

                .With(p => p.DataList = operationsTrackingModel.Select(e => new Dictionary<string, object>
                {
                    { "Node", (e.Node != null ? e.Node.Name : "") },
                    { "Operation",  (GetOperationName(e)) },
                    { "AccessLevel", e.AccessLevel },
                    { "Inheritable", e.Inheritable },
                    { "SourceType", (GetSourceTypeName(e)) },
                    { "Role", (GetSourceRoleName(e)) },
                    { "Group", (GetSourceGroupName(e)) }
                }).ToList()));

            // This filter checkbox shares the filter group with the table but uses
            // ItemScope.Custom instead of Edit.
            Properties.Add(PropertiesHelper.CreateCheckBoxProperty(GARVAVIKPropertyName.ShowOnlyWorkQueuePermissions.ToString(), Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.ShowOnlyWorkQueuePermissions, WebCorePropertyName.FilterGroup.ToString(), pid++, ItemScope.Custom));
        }

        /// <summary>
        /// A group name is shown only for sources that pass through a group. For example, a Member
        /// source yields an empty string even if Group is set, and a null Group also yields an
        /// empty string.
        /// </summary>
        private string GetSourceGroupName(NodeOperationTrackingModel e)
        {
            switch (e.SourceType)
            {
                case PermissionSourceType.SecurityRoleOfGroup:
                case PermissionSourceType.GroupMembership:
                    return (e.Group != null ? e.Group.Name : string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// A role name is shown only for sources that pass through a role, either the member's own
        /// role or a role of a group. A null Role gives an empty string.
        /// </summary>
        private string GetSourceRoleName(NodeOperationTrackingModel e)
        {
            switch (e.SourceType)
            {
                case PermissionSourceType.SecurityRoleOfGroup:
                case PermissionSourceType.SecurityRoleOfMember:
                    return (e.Role != null ? e.Role.Name : string.Empty);
            }

            return string.Empty;
        }

        /// <summary>
        /// Maps the four known source types to localized labels. Any other value yields an empty
        /// string and leaves the SourceType cell blank.
        /// </summary>
        private string GetSourceTypeName(NodeOperationTrackingModel e)
        {
            switch (e.SourceType)
            {
                case PermissionSourceType.Member:
                    return Qframework.Web.Mvc.Properties.Resources.User;
                case PermissionSourceType.SecurityRoleOfMember:
                    return Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.SecurityRole;
                case PermissionSourceType.GroupMembership:
                    return Qframework.Web.Mvc.Properties.Resources.Group;
                case PermissionSourceType.SecurityRoleOfGroup:
                    return Fennorix.GARVAVIK.Mvc.Site.Properties.Resources.SecurityRoleOfGroup;
            }

            return string.Empty;
        }

        /// <summary>
        /// Operation values defined in OrganizationNodeOperation take their names from the Fennorix
        /// resources. Any other value is looked up in the Qframework common resources, so both enum
        /// sets can share one column.
        /// </summary>
        private string GetOperationName(NodeOperationTrackingModel e)
        {
            // The choice rests only on whether e.Operation is a defined OrganizationNodeOperation
            // value, so an undefined numeric value falls through to the Qframework resources.
            System.Resources.ResourceManager resManager = Enum.IsDefined(typeof(OrganizationNodeOperation), e.Operation) ? Fennorix.Common.Properties.Resources.ResourceManager : Qframework.Common.Properties.Resources.ResourceManager;

            return GlobalizationHelper.GetFriendlyName(e.Operation, resManager);
        }
    }
}
