using System.Collections.Generic;
using System.Threading.Tasks;
using Qframework.Web.Mvc.Models;
using Qframework.Web.Mvc.SessionManagement;

namespace Qframework.Web.Mvc
{
    /// <summary>
    /// Reads data sources (security members) through the session manager's connector.
    /// </summary>
    public class DataSourceActions
    {
        public DataSourceActions(SessionManagerBase sessionManager)
        {
            SessionManager = sessionManager;
        }

        protected SessionManagerBase SessionManager { get; }

        /// <summary>
        /// The users, groups, nodes and roles whose name holds the search text.
        /// </summary>
        public Task<List<SimpleSecurityMemberModel>> GetSecurityMembers(string search, bool isMultivalued)
        {
            return SessionManager.Connector.GetAsync<List<SimpleSecurityMemberModel>>("GetSecurityMembers", new { search, isMultivalued });
        }
    }
}
