using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Web.Mvc.SessionManagement;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The organization tree as the portal reads it from the Backend API.
    /// </summary>
    public class OrganizationInfo : FennorixActions
    {
        public OrganizationInfo(FennorixSessionManager sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// The nodes under the request's node (all levels when it is recursive), as one list.
        /// </summary>
        public async Task<List<OrganizationNodeRequestResponse>> GetOrganizationNodeList(OrganizationNodeChildrenRequest request)
        {
            var node = await SessionManager.Connector.PutAsync<OrganizationNodeRequestResponse>("GetOrganizationNodeChildren", request);
            return Flatten(node.SubNodes).ToList();
        }

        private static IEnumerable<OrganizationNodeRequestResponse> Flatten(IEnumerable<OrganizationNodeRequestResponse> nodes)
        {
            return nodes.SelectMany(n => new[] { n }.Concat(Flatten(n.SubNodes ?? new List<OrganizationNodeRequestResponse>())));
        }
    }
}
