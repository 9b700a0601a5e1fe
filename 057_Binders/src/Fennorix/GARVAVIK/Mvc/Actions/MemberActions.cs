using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Mvc.Actions;
using Qframework.Web.Mvc.SessionManagement;

namespace Fennorix.GARVAVIK.Mvc.Actions
{
    /// <summary>
    /// Calls the Backend API's organization operations by name through the session manager's connector.
    /// </summary>
    public class MemberActions : WebActions
    {
        public MemberActions(SessionManagerBase sessionManager) : base(sessionManager)
        {
        }

        /// <summary>
        /// A new enabled user in the node; the back end gives him the default roles of new users.
        /// </summary>
        public Task<object> CreateUser(Guid nodeId, string name, string loginName) =>
            SessionManager.Connector.PostAsync<object>("CreateNewUser", new NewUserRequest(nodeId, name, null) { LoginName = loginName });

        /// <summary>
        /// A new enabled group in the node (NewGroup), holding the given members.
        /// </summary>
        public async Task<GroupRequestResponse> CreateGroup(Guid nodeId, string name, List<Guid> members)
        {
            var group = await SessionManager.Connector.PostAsync<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(nodeId, name, null));
            group.NodeId = nodeId;
            group.Enabled = true;
            group.Members = members ?? new List<Guid>();
            return await SessionManager.Connector.PostAsync<GroupRequestResponse>("UpdateGroup", group);
        }

        /// <summary>
        /// Users and groups pasted into another node.
        /// </summary>
        public Task Move(List<Guid> members, Guid destinationNodeId) =>
            SessionManager.Connector.PostAsync("MoveMembers", new MembersMoveRequest { NodeId = destinationNodeId, Members = members });
    }
}
