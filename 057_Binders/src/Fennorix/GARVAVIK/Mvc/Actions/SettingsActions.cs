using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Mvc;
using Fennorix.GARVAVIK.Mvc.Models.Other;
using Fennorix.GARVAVIK.Mvc.Models.PermissionAudit;
using Fennorix.Mvc.Actions;
using Newtonsoft.Json.Linq;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector:
    /// the permission histories, the tool's security roles and the default user properties.
    /// </summary>
    public class SettingsActions : WebActions
    {
        public SettingsActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Read on every use, so each call goes through the connector the session manager holds at
        /// that moment.
        /// </summary>
        private Qframework.Client.Connector Connector => SessionManager.Connector;

        /// <summary>
        /// Operations are named by string, so a name that differs from the back end's fails only at
        /// run time; calls without arguments pass null.
        /// </summary>
        public Task<List<ToolPermissionHistoryModel>> GetToolPermissions() => Connector.GetAsync<List<ToolPermissionHistoryModel>>("GetToolPermissionHistory", null);

        /// <summary>
        /// The changes of the permissions on a node.
        /// </summary>
        public Task<List<NodePermissionHistoryModel>> GetNodePermissions(Guid nodeId) =>
            Connector.GetAsync<List<NodePermissionHistoryModel>>("GetNodePermissionHistory", new { nodeId });

        public Task<List<GroupPermissionHistoryModel>> GetGroupPermissions() => Connector.GetAsync<List<GroupPermissionHistoryModel>>("GetGroupPermissionHistory", null);

        /// <summary>
        /// The operation name must match the back end's exactly; change it only together with the
        /// back end.
        /// </summary>
        public Task<List<RolePermissionHistoryModel>> GetRolePermissions() => Connector.GetAsync<List<RolePermissionHistoryModel>>("GetRolPermissionHistory", null);

        public Task<List<PackagePermissionHistoryModel>> GetPackagePermissions() => Connector.GetAsync<List<PackagePermissionHistoryModel>>("GetPackagePermissionHistory", null);

        public Task<List<SubstituteHistoryModel>> GetSubstitutePermissions() => Connector.GetAsync<List<SubstituteHistoryModel>>("GetSubstitutePermissionHistory", null);

        public Task<List<ManagerPermissionHistoryModel>> GetManagerPermissions() => Connector.GetAsync<List<ManagerPermissionHistoryModel>>("GetManagerPermissionHistory", null);

        /// <summary>
        /// A null list is sent as an empty one, so the call always carries a list.
        /// </summary>
        public Task UpdateToolSecurityRoles(List<SecurityRoleModel> securityRoles) => new SecurityActions(SessionManager).UpdateToolSettings(securityRoles ?? new List<SecurityRoleModel>());

        /// <summary>
        /// The session tenant's default user properties (the session names the tenant to the back end), with the roles to choose them from.
        /// </summary>
        public async Task<DefaultUserPropertiesModel> GetDefaultUserProperties(Guid tenantId)
        {
            // The two reads run one after the other. The properties come back as loose JSON, and
            // only the Id of each SecurityRoles entry is kept.
            var message = await Connector.GetAsync<JObject>("GetDefaultUserProperties", null);
            // System roles are requested too, so they are among the roles offered.
            var roles = await Connector.PutAsync<SecurityRoleMessage>("GetSecurityRoles", new SecurityRoleListRequest { IncludeSystemRoles = true });
            // A missing SecurityRoles array gives an empty list, but each entry present must carry
            // an Id or the conversion throws.
            return new DefaultUserPropertiesModel
            {
                SecurityRoles = message["SecurityRoles"]?.Select(role => role["Id"].ToObject<Guid>()).ToList() ?? new List<Guid>(),
                Roles = MessageHelper.TransformSecurityRole(roles, string.Empty)
            };
        }

        /// <summary>
        /// Only the chosen security roles are sent; a null model throws before any call.
        /// </summary>
        public Task SaveDefaultUserConfiguration(DefaultUserPropertiesModel defaultUserConfiguration) =>
            Connector.PostAsync("SaveDefaultUserConfiguration", new DefaultUserPropertiesRequest { SecurityRoles = defaultUserConfiguration.SecurityRoles });
    }
}
