/*
 * Fronts OrganizationAction for reading, importing, exporting and changing organization nodes.
 * Each call builds a new OrganizationAction from the inherited ActionId and forwards the request,
 * and results come back unchanged. The delete is the one method that unwraps a value, the node id,
 * from its request before calling the action. The gateway keeps no state of its own, so calls
 * carry no required order.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Organization
{
    using System;
    using System.Collections.Generic;
    using Fennorix.BackEnd.BusinessActions.Organization;
    using Fennorix.BusinessLayer.Messages.Organization;
    using Qframework.BackEnd.Messages;
    using Fennorix.BusinessLayer.Messages.Security;
    using Fennorix.Export;
    using Fennorix.Export.Messages.Organization;

    public class OrganizationActionGateway : BaseGateway
    {
        /// <summary>
        /// A new OrganizationAction is built on each property read, so each method works with an
        /// instance made from the ActionId value at that moment.
        /// </summary>
        private OrganizationAction OrganizationAction => new OrganizationAction(ActionId);

        #region Getters

        public OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest req)
        {
            return OrganizationAction.GetOrganizationNodeChildren(req);
        }

        public SecurityMemberMessage GetOrganizationNodeMembers(OrganizationNodeRequestResponse req)
        {
            return OrganizationAction.GetOrganizationNodeMembers(req);
        }

        public OrganizationNodeRequestResponse GetOrganizationNode(OrganizationNodeRequestResponse req)
        {
            return OrganizationAction.GetOrganizationNode(req);
        }

        public OrganizationNodeRequestResponse GetOrganizationNodeParent(OrganizationNodeRequestResponse req)
        {
            return OrganizationAction.GetOrganizationNodeParent(req);
        }

        public List<Guid> GetOrganizationNodeChildrenIds(OrganizationNodeChildrenRequest req)
        {
            return OrganizationAction.GetOrganizationNodeChildrenIds(req);
        }

        public List<OrganizationNodeRequestResponse> GetOrganizationNodeList(OrganizationNodeChildrenRequest req)
        {
            return OrganizationAction.GetOrganizationNodeList(req);
        }

        public GetNodesRestrictedByPermissionResponse GetNodesRestrictedByPermission(GetNodesRestrictedByPermissionRequest req)
        {
            return OrganizationAction.GetNodesRestrictedByPermission(req); 
        }

        /// <summary>
        /// Unlike the other getters it takes an AnonymousRequest&lt;Guid&gt;, and it forwards the
        /// whole request object, not just the Guid.
        /// </summary>
        public OrganizationNodeRequestResponse GetOrganizationNodeById(AnonymousRequest<Guid> req)
        {
            return OrganizationAction.GetOrganizationNodeById(req);
        }

        /// <summary>
        /// Returns the list of strings produced by OrganizationAction.ImportOrganizationNode; the
        /// gateway neither reads nor checks them.
        /// </summary>
        public List<string> ImportOrganizationNode(GarvavikSynchRequestResponse req)
        {
            return this.OrganizationAction.ImportOrganizationNode(req);
        }

        /// <summary>
        /// Hands back the action's OrganizationModelMessage as is, taking an
        /// OrganizationNodeRequest rather than the OrganizationNodeRequestResponse used by most
        /// getters.
        /// </summary>
        public OrganizationModelMessage ExportOrganizationNode(OrganizationNodeRequest req)
        {
            return this.OrganizationAction.ExportOrganizationNode(req);
        }

        public List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest req)
        {
            return this.OrganizationAction.SearchMembers(req);
        }

        #endregion

        #region Stores

        public OrganizationNodeRequestResponse MoveOrganizationNode(NewOrganizationNodeRequest req)
        {
            return OrganizationAction.MoveOrganizationNode(req);
        }

        public OrganizationNodeRequestResponse CreateNewOrganizationNode(NewOrganizationNodeRequest req)
        {
            return OrganizationAction.CreateNewOrganizationNode(req);
        }

        public OrganizationNodeRequestResponse UpdateOrganizationNode(OrganizationNodeRequestResponse req)
        {
            return OrganizationAction.UpdateOrganizationNode(req);
        }

        /// <summary>
        /// Reads req.NodeId here and passes only that value to DeleteOrganizationNodeById. A null
        /// req therefore throws a NullReferenceException in the gateway before the action is
        /// called.
        /// </summary>
        public VoidResponse DeleteOrganizationNode(DeleteOrganizationNodeRequest req)
        {
            return OrganizationAction.DeleteOrganizationNodeById(req.NodeId);
        }

        #endregion

    }
}
