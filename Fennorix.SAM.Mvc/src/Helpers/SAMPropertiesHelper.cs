using System.Collections.Generic;
using Qframework.Common;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Models.CustomProperties;

namespace Fennorix.SAM.Mvc.Helpers
{
    /// <summary>
    /// The system admin site's form properties, in the argument order its panels give them.
    /// </summary>
    public static class SAMPropertiesHelper
    {
        // The names of the sender configuration panels' groups, fields and modules.
        public const string GroupBasic = "Basic";
        public const string GroupCustomConfiguration = "CustomConfiguration";
        public const string PropertiesContainer = "PropertiesContainer";
        public const string CheckCustomConfigurationEnabled = "CustomConfigurationEnabled";
        public const string CheckUseCustomConfiguration = "UseCustomConfiguration";
        /// <summary>
        /// The value, not the constant name, is the field name: TextServer is "Host", and
        /// TextUsername is "UserName".
        /// </summary>
        public const string HiddenSenderId = "SenderId";
        public const string TextServer = "Host";
        public const string TextPort = "Port";
        public const string TextTimeOut = "TimeOut";
        public const string TextUsername = "UserName";
        public const string TextPassword = "Password";
        /// <summary>
        /// The check and tab values carry a "mod" prefix, unlike the group and field values.
        /// </summary>
        public const string CheckSMTPConfiguration = "modSMTPConfiguration";
        public const string TabSMTPConfiguration = "modCustomSMTPConfiguration";
        public const string CheckFcmPushNotificationConfiguration = "modFcmPushNotificationConfiguration";
        public const string TabFcmPushNotificationConfiguration = "modCustomFcmPushNotificationConfiguration";

        // The services status table's name, columns' formatters and sorter, and its reload action.
        public const string TableServicesStatus = "ServicesStatus";
        public const string SortOrderAsc = "asc";
        public const string ActionStatus = "state";
        /// <summary>
        /// ColumnService holds a plain function name, while the other column values start with a
        /// dot; the dot is part of the value.
        /// </summary>
        public const string ColumnService = "getStringFormatter";
        public const string SortFilter = "stringSorter";
        public const string ColumnLocation = ".locationFormatter";
        public const string ColumnState = ".stateFormatter";
        public const string ColumnResponse = ".responseFormatter";
        public const string ColumnAction = ".actionFormatter";
        public const string CellAlignCenter = "center";
        public const string WidthState = "80";
        public const string ActionMore = "More";
        public const string ActionReload = "Reload";
        public const string ClassActionReload = "fa-refresh";

        public static TablePropertyModel CreateTableProperty(string name, string label, string groupName, int tabOrder, ItemScope scope,
            Dictionary<string, Dictionary<string, ItemActionModel>> actions, List<ColumnModel> columns, object dataList)
        {
            // The arguments are the same as in PropertiesHelper.CreateTableProperty, but here
            // actions come before columns and data. The call reorders them, so callers use this
            // order.
            return PropertiesHelper.CreateTableProperty(name, label, groupName, tabOrder, scope, columns, dataList, actions);
        }

        /// <summary>
        /// A tool's permissions editor: the roles with their operations, the operations offered and the one a new role gets.
        /// </summary>
        public static SecuritySettingsPropertyModel CreateSecuritySettingsProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, List<SecurityRoleModel> roles,
            List<PermissionItem> permissions, PermissionItem defaultPermission, string toolName)
        {
            // RenderLabel follows the label, so a null or empty label is not rendered. The tool
            // name is stored as ItemId.
            return new SecuritySettingsPropertyModel
            {
                Name = name, Label = label, RenderLabel = !string.IsNullOrEmpty(label), GroupName = groupName, TabOrder = tabOrder, Scope = scope,
                Roles = roles, Permissions = permissions, DefaultPermission = defaultPermission, ItemId = toolName
            };
        }

        /// <summary>
        /// A label whose HTML attributes the panel adds to.
        /// </summary>
        public static SimpleInteractionItemModel CreateLabelProperty(string name, string label, string groupName, int tabOrder, ItemScope scope, string value, string toolTip = null, string cssClass = null)
        {
            var property = PropertiesHelper.CreateLabelProperty(name, label, groupName, tabOrder, scope, value, toolTip, cssClass);
            // HtmlAttributes is never left null, so panels can add attributes without a null
            // check.
            property.HtmlAttributes = property.HtmlAttributes ?? new Dictionary<string, object>();
            return property;
        }
    }
}
