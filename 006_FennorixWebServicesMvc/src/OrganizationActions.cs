/*
 * Forwards organization management requests through the session connector. These cover user and
 * group lookups, creating, moving, updating and deleting users, groups and organization nodes,
 * reference lists such as calendars, and export and import of organization nodes. Most methods
 * wrap their ids in a request object and send it as a body, reads included, while a few pass ids
 * as anonymous-object parameters. The create methods return only the id read from the response
 * object.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Models.Security;
using Fennorix.Export.Messages.Organization;
using Fennorix.Web.Mvc;
using Fennorix.Web.Mvc.SessionManagement;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Web.Mvc.BackendConnection;
using Fennorix.BusinessLayer.Messages.Security;

namespace Fennorix.Web.Services.Mvc
{
	public class OrganizationActions : FennorixActions
	{
		public OrganizationActions(FennorixSessionManager sessionManager)
			: base(sessionManager)
		{ }

		public List<SimpleUserMessage> GetUsersByExtendedProperties(
			UsersByExtendedPropertiesRequest req)
		{
			return
				SessionManager.Connector.Put<List<SimpleUserMessage>>(
					"GetUsersByExtendedProperties",
					req);
		}

		public UserRequestResponse GetUserByLogon(UserByLogonRequest req)
		{
			return SessionManager.Connector.Put<UserRequestResponse>("GetUserByLogon", req);
		}

		public List<SimpleUserMessage> GetUsersInGroup(GroupUsersRequest req)
		{
			return SessionManager.Connector.Put<List<SimpleUserMessage>>("GetUsersInGroup", req);
		}

		public List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest req)
		{
			return SessionManager.Connector.Put<List<OrganizationNodeRequestResponse>>("SearchMembers", req);
		}

		#region User
		public void MoveUser(Guid userId, Guid toNodeId)
		{
			// The target node id and the user id are packed into a UserRequestResponse, which is
			// then wrapped in a NewUserRequest for the "MoveUser" post.
			var userRequest = new UserRequestResponse(toNodeId, userId);
			SessionManager.Connector.Post("MoveUser", new NewUserRequest(userRequest));
		}

		public Guid CreateNewUser(string name, string description, Guid userNodeId)
		{
			var newUser = new NewUserRequest(userNodeId, name, description);
			// Only UserId is read from the returned UserRequestResponse, and the rest of the
			// response is discarded.
			return SessionManager.Connector.Post<UserRequestResponse>("CreateNewUser", newUser).UserId;
		}

		public void DeleteUser(Guid userId)
		{
			SessionManager.Connector.Put("DeleteUser", new UserRequestResponse(userId));
		}

		public void UpdateUser(UserRequestResponse req)
		{
			SessionManager.Connector.Post("UpdateUser", req);
		}

		public UserRequestResponse GetUser(Guid userId)
		{
			return SessionManager.Connector.Put<UserRequestResponse>("GetUser", new UserRequestResponse(userId));
		}
		#endregion

		#region Group
		public void MoveGroup(Guid groupId, Guid toNodeId)
		{
			// Mirrors MoveUser: the group request carries the destination node and the group id
			// and is wrapped in a NewGroupRequest.
			var groupRequest = new GroupRequestResponse(toNodeId, groupId);
			SessionManager.Connector.Post("MoveGroup", new NewGroupRequest(groupRequest));
		}

		public Guid CreateNewGroup(string name, string description, Guid groupNodeId)
		{
			var newUser = new NewGroupRequest(groupNodeId, name, description);
			// The payload is a NewGroupRequest under the given parent node, and only GroupId of
			// the response is returned.
			return SessionManager.Connector.Post<GroupRequestResponse>("CreateNewGroup", newUser).GroupId;
		}

		public void DeleteGroup(Guid groupId)
		{
			SessionManager.Connector.Put("DeleteGroup", new GroupRequestResponse(groupId));
		}

		public void UpdateGroup(GroupRequestResponse req)
		{
			SessionManager.Connector.Post("UpdateGroup", req);
		}

		public GroupRequestResponse GetGroup(Guid groupId)
		{
			return SessionManager.Connector.Put<GroupRequestResponse>("GetGroup", new GroupRequestResponse(groupId));
		}
		#endregion

		#region OrganizationNode
		/// <summary>
		/// The new parent id comes first and the node id second, while MoveUser and MoveGroup take
		/// the moved item first.
		/// </summary>
		public void MoveOrganizationNode(Guid newParentId, Guid nodeId)
		{
			var req = new OrganizationNodeRequestResponse(nodeId);
			SessionManager.Connector.Post(
				"MoveOrganizationNode",
				new NewOrganizationNodeRequest(newParentId, req));
		}

		public Guid CreateNewOrganizationNode(string name, string description, Guid parentNodeId)
		{
			// The fourth constructor argument is always false here, and only NodeId of the
			// response is returned.
			var newOrgNode = new NewOrganizationNodeRequest(parentNodeId, name, description, false);
			return
				SessionManager.Connector.Post<OrganizationNodeRequestResponse>(
					"CreateNewOrganizationNode",
					newOrgNode).NodeId;
		}

		public void DeleteOrganizationNode(Guid nodeId)
		{
			// DeleteUser and DeleteGroup send a body with Put, but this call uses the connector's
			// Delete and passes the node id as an anonymous-object parameter.
			SessionManager.Connector.Delete("DeleteOrganizationNode", new { nodeId });
		}

		public void UpdateOrganizationNode(OrganizationNodeRequestResponse req)
		{
			SessionManager.Connector.Post("UpdateOrganizationNode", req);
		}

		public OrganizationNodeRequestResponse GetOrganizationNode(Guid nodeId)
		{
			return
				SessionManager.Connector.Put<OrganizationNodeRequestResponse>(
					"GetOrganizationNode",
					new OrganizationNodeRequestResponse(nodeId));
		}
		#endregion

		public List<CalendarModel> GetCalendars()
		{
			// Passes null as the parameter object, as the other parameterless reads in this class
			// do.
			return SessionManager.Connector.Get<List<CalendarModel>>("GetCalendars", null);
		}

		public List<NotificationSenderModel> GetNotificationSenders()
		{
			return SessionManager.Connector.Get<List<NotificationSenderModel>>("GetNotificationSenders", null);
		}

		public List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(Guid userId)
		{
			return SessionManager.Connector.Get<List<SimpleSecurityRoleMessage>>(
				"GetSecurityRolesWithUser",
				new { userId });
		}

		public List<SimpleSecurityMemberMessage> GetGroupsWithUser(Guid userId)
		{
			return SessionManager.Connector.Get<List<SimpleSecurityMemberMessage>>(
				"GetGroupsWithUser",
				new { userId });
		}

		public OrganizationNodeRequestResponse GetOrganizationNodeChildren(
			OrganizationNodeChildrenRequest req)
		{
			return SessionManager.Connector.Put<OrganizationNodeRequestResponse>(
				"GetOrganizationNodeChildren",
				req);
		}

		/// <summary>
		/// Walks the list from the end so that RemoveAt never shifts an element still to be
		/// visited. For [A disabled, B, C]: at i=2, C is kept and its SubNodes are filtered; at
		/// i=1, B is kept; at i=0, A is removed. Only kept nodes are descended into, so a removed
		/// node's children go with it.
		/// </summary>
		private void FilterNotCurrentRecursive(List<OrganizationNodeRequestResponse> nodes)
		{
			for (int i = nodes.Count - 1; i >= 0; i--)
			{
				OrganizationNodeRequestResponse node = nodes[i];

				// A node is dropped when it is disabled or when its IsValid check fails.
				if (!node.Enabled || !node.IsValid())
				{
					nodes.RemoveAt(i);
				}
				else
				{
					FilterNotCurrentRecursive(node.SubNodes);
				}
			}
		}

		public OrganizationModelMessage ExportOrganizationNode(Guid nodeId)
		{
			var req = new OrganizationNodeRequest(nodeId);
			return SessionManager.Connector.Put<OrganizationModelMessage>("ExportOrganizationNode", req);
		}

		public List<string> ImportOrganizationNode(OrganizationModelMessage data, Guid nodeId, bool fixMissingReferences, bool updateCalendars)
		{
			// Guid.Empty is replaced by OrganizationNodeRequest.RootNodeId, so an import without a
			// target node goes under the root.
			if (nodeId == Guid.Empty)
			{
				nodeId = OrganizationNodeRequest.RootNodeId;
			}
			// The second argument is always false, while fixMissingReferences, data and
			// updateCalendars pass straight through.
			var req = new GarvavikSynchRequestResponse(nodeId, false, fixMissingReferences, data, updateCalendars);

			return SessionManager.Connector.Post<List<string>>("ImportOrganizationNode", req);
		}


		public void SaveDefaultUserConfiguration(DefaultUserPropertiesRequest defaultUserConfigurationRequest)
		{
			SessionManager.Connector.Post("SaveDefaultUserConfiguration", defaultUserConfigurationRequest);
		}

		public DefaultUserPropertiesMessage GetDefaultUserProperties()
		{
			return SessionManager.Connector.Get<DefaultUserPropertiesMessage>("GetDefaultUserProperties", null);
		}
	}
}
