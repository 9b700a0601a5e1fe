using System.Collections.Generic;
using System.Linq;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The portal's organization operations of the Backend API.
    /// </summary>
    public partial class OrganizationActions : FennorixActions
    {
        public OrganizationActions()
        {
        }

        public OrganizationActions(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The work queues the user belongs to.
        /// </summary>
        public List<SimpleSecurityMemberModel> GetWorkQueues()
        {
            return SessionManager.Connector.Get<List<SimpleSecurityMemberMessage>>("GetMyWorkQueues")
                .Select(q => new SimpleSecurityMemberModel(q.Id, q.Name, q.Description, SecurityMemberType.WorkQueue)).ToList();
        }
    }
}
