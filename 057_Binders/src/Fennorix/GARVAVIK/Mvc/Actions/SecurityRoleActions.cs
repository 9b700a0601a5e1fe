using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Mvc;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's security role operations by name through the session manager's connector.
    /// The roles travel as the back end's role messages.
    /// </summary>
    public class SecurityRoleActions : WebActions
    {
        public SecurityRoleActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public Task<List<SecurityRoleModel>> Enable(List<SecurityRoleModel> items) => Send("EnableSecurityRoles", items);

        public Task<List<SecurityRoleModel>> Disable(List<SecurityRoleModel> items) => Send("DisableSecurityRoles", items);

        public Task<List<SecurityRoleModel>> Delete(List<SecurityRoleModel> items) => Send("DeleteSecurityRoles", items);

        public async Task<SecurityRoleModel> Save(SecurityRoleModel securityRole) =>
            MessageHelper.TransformSecurityRole(await SessionManager.Connector.PostAsync<SecurityRoleMessage>("UpdateSecurityRoles", Request(new List<SecurityRoleModel> { securityRole })), string.Empty).FirstOrDefault();

        public async Task<List<SecurityRoleModel>> GetSecurityRoles() =>
            MessageHelper.TransformSecurityRole(await new SecurityActions(SessionManager).GetSecurityRolesMessages(string.Empty, true), string.Empty);

        public async Task<SecurityRoleModel> GetSecurityRole(Guid roleId) =>
            MessageHelper.TransformSecurityRole(await SessionManager.Connector.GetAsync<SecurityRoleMessage>("GetSecurityRoleById", new { roleId }), string.Empty).FirstOrDefault();

        public Task<List<SimpleSecurityMemberModel>> GetSecurityRoleMembers(Guid roleId) => SessionManager.Connector.GetAsync<List<SimpleSecurityMemberModel>>("GetSecurityRoleMembers", new { roleId });

        private async Task<List<SecurityRoleModel>> Send(string operation, List<SecurityRoleModel> roles)
        {
            return MessageHelper.TransformSecurityRole(await SessionManager.Connector.PutAsync<SecurityRoleMessage>(operation, Request(roles)), string.Empty);
        }

        private static SecurityRoleRequest Request(List<SecurityRoleModel> roles)
        {
            // Null roles give a request with an empty role list, and item ids are empty here too.
            return new SecurityRoleRequest { Roles = ModelToMessageHelper.TransformSecurityRole(roles ?? new List<SecurityRoleModel>(), string.Empty) };
        }
    }
}
