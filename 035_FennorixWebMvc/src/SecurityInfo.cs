using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The user's operations on the organization, as the portal reads them from the Backend API.
    /// </summary>
    public class SecurityInfo : FennorixActions
    {
        public SecurityInfo(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        public Task<List<string>> GetMyOrganizationNodeSecurityDescriptor(Guid nodeId)
        {
            return SessionManager.Connector.GetAsync<List<string>>("GetMyOrganizationNodeSecurityDescriptor", new { nodeId });
        }
    }
}
