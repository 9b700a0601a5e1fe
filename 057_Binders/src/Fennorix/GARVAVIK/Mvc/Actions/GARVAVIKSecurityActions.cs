using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.Common;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector:
    /// which operations the user holds on a node.
    /// </summary>
    public class GARVAVIKSecurityActions : WebActions
    {
        public GARVAVIKSecurityActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        public async Task<Dictionary<OrganizationNodeOperation, bool>> AllowedOperations(Guid nodeId, List<OrganizationNodeOperation> operations)
        {
            var descriptor = await SessionManager.Connector.GetAsync<List<string>>("GetMyOrganizationNodeSecurityDescriptor", new { nodeId });
            return operations.ToDictionary(o => o, o => descriptor.Contains(o.ToString()));
        }

        public async Task<bool> IsOperationAllowed(Guid nodeId, OrganizationNodeOperation operation)
        {
            return (await AllowedOperations(nodeId, new List<OrganizationNodeOperation> { operation }))[operation];
        }
    }
}
