using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector:
    /// where a member of a node is referenced. The references pass through as the API's JSON.
    /// </summary>
    public class ReferencesActions : WebActions
    {
        public ReferencesActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// Every lookup is the same call shape: an operation name plus the node and member ids.
        /// </summary>
        public Task<List<object>> GetGroupsWithMember(Guid nodeId, Guid memberId) => Get("GetGroupsWithMember", nodeId, memberId);

        public Task<List<object>> GetManagedByMember(Guid nodeId, Guid memberId) => Get("GetManagedByMember", nodeId, memberId);

        public Task<List<object>> GetTemplateRolesWithMember(Guid nodeId, Guid memberId) => Get("GetTemplateRolesWithMember", nodeId, memberId);

        public Task<List<object>> GetFlowRolesWithMember(Guid nodeId, Guid memberId) => Get("GetFlowRolesWithMember", nodeId, memberId);

        public Task<List<object>> GetSubstitutedByUser(Guid nodeId, Guid memberId) => Get("GetSubstitutedByUser", nodeId, memberId);

        public Task<List<object>> GetPackageLinksOwnedByUser(Guid nodeId, Guid memberId) => Get("GetPackageLinksOwnedByUser", nodeId, memberId);

        public Task<List<object>> GetNodeLogEntriesWithUser(Guid nodeId, Guid memberId) => Get("GetNodeLogEntriesWithUser", nodeId, memberId);

        public Task<List<object>> GetPackageLogEntriesWithUser(Guid nodeId, Guid memberId) => Get("GetPackageLogEntriesWithUser", nodeId, memberId);

        public Task<List<object>> GetFlowLogEntriesWithUser(Guid nodeId, Guid memberId) => Get("GetFlowLogEntriesWithUser", nodeId, memberId);

        public Task<List<object>> GetFlowStagesToUser(Guid nodeId, Guid memberId) => Get("GetFlowStagesToUser", nodeId, memberId);

        public Task<List<object>> GetFlowStepActionsToUser(Guid nodeId, Guid memberId) => Get("GetFlowStepActionsToUser", nodeId, memberId);

        public Task<List<object>> GetFlowStepsToUser(Guid nodeId, Guid memberId) => Get("GetFlowStepsToUser", nodeId, memberId);

        public Task<List<object>> GetFlowsStartedByUser(Guid nodeId, Guid memberId) => Get("GetFlowsStartedByUser", nodeId, memberId);

        public Task<List<object>> GetFlowsEndedByUser(Guid nodeId, Guid memberId) => Get("GetFlowsEndedByUser", nodeId, memberId);

        public Task<List<object>> GetPackagesOwnedByUser(Guid nodeId, Guid memberId) => Get("GetPackagesOwnedByUser", nodeId, memberId);

        public Task<List<object>> GetPackagesCreatedByUser(Guid nodeId, Guid memberId) => Get("GetPackagesCreatedByUser", nodeId, memberId);

        public Task<List<object>> GetPackagesModifiedByUser(Guid nodeId, Guid memberId) => Get("GetPackagesModifiedByUser", nodeId, memberId);

        public Task<List<object>> GetPackagesCheckedOutByUser(Guid nodeId, Guid memberId) => Get("GetPackagesCheckedOutByUser", nodeId, memberId);

        public Task<List<object>> GetAttachmentsCreatedByUser(Guid nodeId, Guid memberId) => Get("GetAttachmentsCreatedByUser", nodeId, memberId);

        public Task<List<object>> GetAttachmentsModifiedByUser(Guid nodeId, Guid memberId) => Get("GetAttachmentsModifiedByUser", nodeId, memberId);

        public Task<List<object>> GetAttachmentsCheckedOutByUser(Guid nodeId, Guid memberId) => Get("GetAttachmentsCheckedOutByUser", nodeId, memberId);

        /// <summary>
        /// The member's operations on nodes, packages, tools, views, KPIs, charts and links.
        /// </summary>
        public async Task<List<object>> GetPermissionsByMember(Guid nodeId, Guid memberId)
        {
            // These operations must keep names the back end defines.
            var operations = new[] { "GetNodeOperationPermissionsWithMember", "GetPackageOperationPermissionsWithMember", "GetToolOperationPermissionsWithMember", "GetTemplateViewPermissionsWithMember", "GetTemplateKpiPermissionsWithMember", "GetTemplateChartPermissionsWithMember", "GetPackageLinkPermissionsWithMember" };
            // The seven calls run concurrently. WhenAll keeps the array's order, so results
            // concatenate in that order whatever order they finish in. One failure fails the whole
            // call.
            return (await Task.WhenAll(operations.Select(o => Get(o, nodeId, memberId)))).SelectMany(r => r).ToList();
        }

        private Task<List<object>> Get(string operation, Guid nodeId, Guid memberId)
        {
            // The ids are sent as an anonymous object, so the names nodeId and memberId are what
            // the back end binds.
            return SessionManager.Connector.GetAsync<List<object>>(operation, new { nodeId, memberId });
        }
    }
}
