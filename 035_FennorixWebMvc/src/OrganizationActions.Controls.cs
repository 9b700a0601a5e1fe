using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc
{
    /// <summary>
    /// The organization reads of the portal's member pickers.
    /// </summary>
    public partial class OrganizationActions
    {
        /// <summary>
        /// The nodes under the node (all levels) the user may perform the operation on.
        /// </summary>
        public Task<OrganizationNodeRequestResponse> GetOrganizationNodeTree(Guid nodeId, string operation)
        {
            return SessionManager.Connector.PutAsync<OrganizationNodeRequestResponse>("GetOrganizationNodeChildren", new OrganizationNodeChildrenRequest(nodeId, operation, true));
        }

        public async Task<List<SimpleSecurityMemberModel>> GetManagedUsers()
        {
            // Users come back as a DataSet, whose rows DataSourceActions.ToMembers turns into
            // members.
            return DataSourceActions.ToMembers(await SessionManager.Connector.GetAsync<DataSet>("GetManagedUsers"));
        }

        public async Task<List<SimpleSecurityMemberModel>> GetMyWorkQueues()
        {
            // Work queues come as member messages, and ToModel sets their type.
            return (await SessionManager.Connector.GetAsync<List<SimpleSecurityMemberMessage>>("GetMyWorkQueues")).Select(ToModel).ToList();
        }

        /// <summary>
        /// The enabled users holding the operation on the node; only the ones the user manages when
        /// asked.
        /// </summary>
        public async Task<List<SimpleSecurityMemberModel>> GetUsersWithNodeOperation(Guid nodeId, string operation, bool managedOnly)
        {
            var request = new SecurityMemberstWithPermissionRequest { NodeId = nodeId, Operation = operation, ManagedOnly = managedOnly };
            // Like GetManagedUsers, the result is a DataSet turned into members.
            return DataSourceActions.ToMembers(await SessionManager.Connector.PutAsync<DataSet>("GetUsersWithNodeOperation", request));
        }

        public async Task<SimpleSecurityMemberModel> GetMemberAsync(Guid memberId)
        {
            return ToModel(await SessionManager.Connector.GetAsync<SimpleSecurityMemberMessage>("GetSecurityMember", new { memberId }));
        }

        public async Task<List<SimpleSecurityMemberModel>> GetUserGroups(Guid userId)
        {
            return (await SessionManager.Connector.GetAsync<List<SimpleSecurityMemberMessage>>("GetGroupsWithUser", new { userId })).Select(ToModel).ToList();
        }

        private static SimpleSecurityMemberModel ToModel(SimpleSecurityMemberMessage member)
        {
            // Flags are checked in the order work queue, node, group, and the first one set wins.
            // A member with none set is a user; for example, IsNode and IsGroup both set gives
            // OrganizationNode.
            var type = member.IsWorkQueue ? SecurityMemberType.WorkQueue : member.IsNode ? SecurityMemberType.OrganizationNode : member.IsGroup ? SecurityMemberType.Group : SecurityMemberType.User;
            return new SimpleSecurityMemberModel(member.Id, member.Name, member.Description, type) { Email = member.Email };
        }
    }
}
