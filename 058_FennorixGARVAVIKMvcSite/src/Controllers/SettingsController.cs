using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.Common;
using Fennorix.GARVAVIK.Mvc.Models;
using Fennorix.GARVAVIK.Mvc.Models.Other;
using Fennorix.GARVAVIK.Mvc.Models.PermissionAudit;
using Fennorix.GARVAVIK.Mvc.Site.Helpers;
using Fennorix.GARVAVIK.Mvc.Site.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.Helpers.Handlers;
using Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Qframework.Web.Mvc;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.Properties;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web.Mvc;
using Fennorix.Shared.Mvc.Site.Models;
using Fennorix.Mvc.Configuration;

namespace Fennorix.GARVAVIK.Mvc.Site.Controllers
{
    /// <summary>
    /// This controller handles actions related to security, tool settings, permission audits, etc.
    /// </summary>
    public class SettingsController : GARVAVIKController
    {
        #region Methods and Functions
        #region CRUD Operations

        #region Permission Audits

        /// <summary>
        /// Show the permission audit view
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ActionResult> ShowPermissionAudit()
        {
            // Check if user has permission to update permissions in the root node (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                // Every audit action repeats this check: only a user allowed to update permissions
                // on the root node may see audits, and a refusal is raised as a
                // FunctionalException naming the operation, which the JSON error handler returns
                // to the client.
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // The view starts empty; the audit lists are loaded afterwards through the
            // Get...Permissions actions, each of which repeats the root-node check.
            PermissionAuditViewModel permissionAudit = new PermissionAuditViewModel();
            return PartialView(MVC.Settings.Views.Partials._PermissionAudit, permissionAudit);
        }

        /// <summary>
        /// Gets the list of tool permission audits
        /// </summary>
        /// <returns>The list of tool permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetToolPermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Tool permission history is returned as an OK JSON envelope; an empty list is
            // serialised as it is.
            List<ToolPermissionHistoryModel> toolPermissionHistories = await this.SettingsActions.GetToolPermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, toolPermissionHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of node permission audits
        /// </summary>
        /// <param name="nodeId">The node (the root node when none is given)</param>
        /// <returns>The list of node permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetNodePermissions(Guid? nodeId = null)
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Node permission history, guarded by the same root-node permission check as the other
            // audit lists.
            List<NodePermissionHistoryModel> nodePermissionHistories = await this.SettingsActions.GetNodePermissions(nodeId ?? OrganizationNodeModel.RootNodeId);
            return this.Content(ControllersHelper.SerializeOkJson(this, nodePermissionHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of group permission audits
        /// </summary>
        /// <returns>The list of group permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetGroupPermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Group permission history, guarded by the same root-node check.
            List<GroupPermissionHistoryModel> groupsPermissionHistories = await this.SettingsActions.GetGroupPermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, groupsPermissionHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of role permission audits
        /// </summary>
        /// <returns>The list of role permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetRolePermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Role permission history, guarded by the same root-node check.
            List<RolePermissionHistoryModel> rolePermissionHistories = await this.SettingsActions.GetRolePermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, rolePermissionHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of package permission audits
        /// </summary>
        /// <returns>The list of package permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetPackagePermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Package permission history, guarded by the same root-node check.
            List<PackagePermissionHistoryModel> packagePermissionHistories = await this.SettingsActions.GetPackagePermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, packagePermissionHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of substitute history permission audits
        /// </summary>
        /// <returns>The list of substitute history permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetSubstitutePermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Substitute history is listed with the permission audits and uses the same root-node
            // check.
            List<SubstituteHistoryModel> substituteHistories = await this.SettingsActions.GetSubstitutePermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, substituteHistories), MediaTypeNames.Application.Json);
        }

        /// <summary>
        /// Gets the list of manager permission audits
        /// </summary>
        /// <returns>The list of manager permission audits</returns>
        [HttpGet]
        [JsonErrorHandler(false)]
        public async Task<ContentResult> GetManagerPermissions()
        {
            // Check if user is allowed to view permission audits (OC Administrator role)
            bool isAllowed = await this.GARVAVIKSecurityActions.IsOperationAllowed(OrganizationNodeModel.RootNodeId, OrganizationNodeOperation.UpdatePermissions);

            // Check if user has permission to update permissions in the root node
            if (!isAllowed)
            {
                throw new FunctionalException(string.Format(Resources.NotAuthorizedToPerformThisAction, GlobalizationHelper.GetFriendlyName(OrganizationNodeOperation.UpdatePermissions, Fennorix.Common.Properties.Resources.ResourceManager)));
            }

            // Manager permission history, guarded by the same root-node check.
            List<ManagerPermissionHistoryModel> managerPermissionHistories = await this.SettingsActions.GetManagerPermissions();
            return this.Content(ControllersHelper.SerializeOkJson(this, managerPermissionHistories), MediaTypeNames.Application.Json);
        }

        #endregion

        #region Tool Security

        /// <summary>
        /// Shows the tool security configuration
        /// </summary>
        [ToolOperationAuthorize(ToolOperation.Audit)]
        [HttpGet]
        public async Task<ActionResult> ShowToolSecurityConfiguration()
        {
            // Access here is decided by the Audit tool operation attribute, not by the root-node
            // check used for the audit lists.
            List<SecurityRoleModel> availableRoleConfiguration = await this.SecurityActions.GetToolSettings();
            // The tool name comes from the session connector so the view shows the roles for the
            // connected tool.
            ToolSecurityConfigurationViewModel toolSecurityConfigurationPartial = new ToolSecurityConfigurationViewModel(availableRoleConfiguration, this.SessionManager.Connector.ToolName);
            return PartialView(MVC.Settings.Views.Partials._ToolSecurityConfigurationPartial, toolSecurityConfigurationPartial);
        }

        /// <summary>
        /// Saves the tool security configuration
        /// </summary>
        /// <param name="toolSecurityConfiguration">The configuration of this tools security roles</param>
        /// <returns>Json Result</returns>
        [ToolOperationAuthorize(ToolOperation.Audit)]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [HttpPost]
        public async Task<ContentResult> SaveToolSecurityConfiguration(List<SecurityRoleModel> toolSecurityConfiguration)
        {
            // The posted role list goes to UpdateToolSecurityRoles as received; input validation
            // is turned off for this action.
            await this.SettingsActions.UpdateToolSecurityRoles(toolSecurityConfiguration);
            // A successful save replies with an OK envelope that carries no data.
            return this.Content(ControllersHelper.SerializeOkJson(this, null), MediaTypeNames.Application.Json);
        }

        #endregion

        #region Sidebar Configuration

        /// <summary>
        /// Shows the timezone configuration
        /// </summary>
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [HttpGet]
        [ToolOperationAuthorize(ToolOperation.Consultation)]
        public ActionResult ShowChangeTimeZone()
        {
            // The view model starts empty; the chosen zone is sent later to SaveTimeZonePreference
            // or GetTimeZoneById.
            GARVAVIKTimeZoneViewModel vm = new GARVAVIKTimeZoneViewModel();
            return PartialView(MVC.Settings.Views.Partials._ChangeTimeZone, vm);
        }

        /// <summary>
        /// Saves the timezone preference for the current admin
        /// </summary>
        /// <param name="timeZonePreferenceConfiguration">The timeZonePreferenceConfiguration</param>
        /// <returns>The actionResult</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(ToolOperation.Consultation)]
        [HttpPost]
        public ActionResult SaveTimeZonePreference(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // A client may send either an IANA id or a Windows id; IanaFormat marks the first, and
            // the id is turned into a Windows id before it is stored where this machine's zones are
            // named by Windows ids (under Mono they are the IANA ids).
            if (timeZonePreferenceConfiguration.IanaFormat && !TimeZoneInfo.GetSystemTimeZones().Any(z => z.Id == timeZonePreferenceConfiguration.Timezone))
            {
                timeZonePreferenceConfiguration.Timezone = TimeZoneConverter.TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }

            // The preference is stored before the lookup, so an id that the lookup then fails on
            // has already been saved.
            UserTimeZoneInfo.SetTimeZonePreference(timeZonePreferenceConfiguration.Timezone);
            // The reply is built from the converted id, not the id the client sent.
            return GetTimeZoneById(timeZonePreferenceConfiguration.Timezone);
        }

        /// <summary>
        /// Gets a time zone instance by its id
        /// </summary>
        /// <param name="timeZonePreferenceConfiguration">The time zone configuration holding the id of the time zone</param>
        /// <returns>The time zone information</returns>
        [ValidateInput(false)]
        [JsonErrorHandler(false)]
        [ToolOperationAuthorize(ToolOperation.Consultation)]
        [HttpGet]
        public ContentResult GetTimeZoneById(TimeZoneConfigurationModel timeZonePreferenceConfiguration)
        {
            // Same conversion as when saving, so the same IANA id gives the same result whether it
            // is looked up or saved; nothing is stored here.
            if (timeZonePreferenceConfiguration.IanaFormat && !TimeZoneInfo.GetSystemTimeZones().Any(z => z.Id == timeZonePreferenceConfiguration.Timezone))
            {
                timeZonePreferenceConfiguration.Timezone = TimeZoneConverter.TZConvert.IanaToWindows(timeZonePreferenceConfiguration.Timezone);
            }
            // The caller's model has its Timezone overwritten in place with the converted id before
            // the lookup.
            return this.GetTimeZoneById(timeZonePreferenceConfiguration.Timezone);
        }

        /// <summary>
        /// Gets a time zone instance by its id
        /// </summary>
        /// <param name="timezoneId">The id of the time zone</param>
        /// <returns>The time zone information</returns>
        private ContentResult GetTimeZoneById(string timezoneId)
        {
            // The lookup is delegated to TimeZoneHelper; how an unknown or empty id is handled
            // depends on that helper.
            TimeZoneInfo timeZone = TimeZoneHelper.GetTimeZoneById(timezoneId);
            // The TimeZoneInfo is wrapped in a FunctionalResult so the client receives the same
            // result envelope as other functional calls.
            FunctionalResult<TimeZoneInfo> result = new FunctionalResult<TimeZoneInfo>(timeZone);
            return this.Content(ControllersHelper.SerializeOkJson(this, result), MediaTypeNames.Application.Json);
        }

        #endregion

        #region Notification Settings

        /// <summary>
        /// Shows the notification settings
        /// </summary>
        [HttpGet]
        [JsonErrorHandler(false)]
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.ChangeToolProperties)]
        public async Task<ActionResult> ShowDefaultUserProperties()
        {
            // Both requests are started before either is awaited, so the sender list and the
            // default properties load at the same time.
            Task<List<NotificationSenderModel>> notificationSendersTask = this.BackendActions.GetNotificationSenders();
            // Defaults are read for the session tenant, so each tenant sees its own default user
            // properties.
            Task<DefaultUserPropertiesModel> defaultUserPropertiesTask = this.SettingsActions.GetDefaultUserProperties(this.SessionManager.SessionTenantId);
            List<NotificationSenderModel> notificationSenders = await notificationSendersTask;
            // Senders are grouped by ServiceName and only the first of each group is kept, so each
            // service appears once; which sender is kept follows the order the backend returned.
            notificationSenders = notificationSenders.GroupBy(e => e.ServiceName).Select(e => e.First()).ToList();
            // Awaited only after the sender list is processed, giving the second request the
            // longest time to finish while the first is handled.
            DefaultUserPropertiesModel defaultUserConfiguration = await defaultUserPropertiesTask;
            // The view model is always built with true as its third argument on this screen.
            DefaultUserPropertiesViewModel vm = new DefaultUserPropertiesViewModel(defaultUserConfiguration, notificationSenders, true);
            return PartialView(MVC.Settings.Views.Partials._DefaultUserProperties, vm);
        }

        /// <summary>
        /// Saves the notification settings
        /// </summary>
        /// <param name="defaultUserConfiguration">The default user configuration.</param>
        [ValidateInput(false)]
        [ToolOperationAuthorize(ToolOperation.Consultation, ToolOperation.ChangeToolProperties)]
        [JsonErrorHandler(false)]
        [HttpPost]
        public async Task<ContentResult> SaveDefaultUserConfiguration(DefaultUserPropertiesModel defaultUserConfiguration)
        {
            // The saved model is passed as posted; input validation is turned off for this action,
            // so it may hold markup.
            await this.SettingsActions.SaveDefaultUserConfiguration(defaultUserConfiguration);
            return this.Content(ControllersHelper.SerializeOkJson(this, null), MediaTypeNames.Application.Json);
        }

        #endregion
        #endregion
        #endregion
    }
}
