using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Configuration;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client;
using Qframework.Web.SessionManagement;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The users, groups, organization nodes, calendars and notifiers of the Backend API, called as
    /// the caller's session.
    /// </summary>
    public static class OrganizationInfo
    {
        /// <summary>
        /// The organization's administration operations, which the Backend API publishes on its GARVAVIK
        /// controller, called with the caller's web site session.
        /// </summary>
        internal static Connector Garvavik
        {
            get
            {
                // A new connector is built on every read. The lambdas capture this session object,
                // so its id and tenant are read when each call is made.
                var session = WebSessionManager.SessionInformation;
                var config = WebSessionManager.ServerConfig;
                // Points this connector's calls at the GARVAVIK controller.
                config.Controller = "GARVAVIK";
                return new Connector(config, () => session.SessionId, () => session.TenantId);
            }
        }

        public static UserRequestResponse GetUserByLogon(UserByLogonRequest request)
        {
            return Garvavik.Put<UserRequestResponse>("GetUserByLogon", request);
        }

        public static List<Fennorix.BusinessLayer.Messages.Organization.SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest request)
        {
            return Garvavik.Put<List<Fennorix.BusinessLayer.Messages.Organization.SimpleUserMessage>>("GetUsersByExtendedProperties", request);
        }

        public static List<Fennorix.BusinessLayer.Messages.Organization.SimpleUserMessage> GetUsersInGroup(GroupUsersRequest request)
        {
            // Unlike the other user operations here, this goes through the session's default
            // connector, not Garvavik.
            return WebSessionManager.Connector.Put<List<Fennorix.BusinessLayer.Messages.Organization.SimpleUserMessage>>("GetUsersInGroup", request);
        }

        public static List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest request)
        {
            return Garvavik.Put<List<OrganizationNodeRequestResponse>>("SearchMembers", request);
        }

        public static void MoveUser(Guid userId, Guid toNodeId)
        {
            // The target node comes first and the user second in this constructor.
            Garvavik.Post("MoveUser", new NewUserRequest(new UserRequestResponse(toNodeId, userId)));
        }

        public static Guid CreateNewUser(string name, string description, Guid userNodeId)
        {
            // Only the new user's id is kept from the response.
            return Garvavik.Post<UserRequestResponse>("CreateNewUser", new NewUserRequest(userNodeId, name, description)).UserId;
        }

        public static void DeleteUser(Guid userId)
        {
            // Deletion is a PUT whose body holds only the user id.
            Garvavik.Put("DeleteUser", new UserRequestResponse(userId));
        }

        public static void UpdateUser(UserRequestResponse user)
        {
            Garvavik.Post("UpdateUser", user);
        }

        public static UserRequestResponse GetUser(Guid userId)
        {
            // Reads are sent as PUT, with the id in the body.
            return Garvavik.Put<UserRequestResponse>("GetUser", new UserRequestResponse(userId));
        }

        public static void MoveGroup(Guid groupId, Guid toNodeId)
        {
            Garvavik.Post("MoveGroup", new NewGroupRequest(new GroupRequestResponse(toNodeId, groupId)));
        }

        public static Guid CreateNewGroup(string name, string description, Guid groupNodeId)
        {
            return Garvavik.Post<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(groupNodeId, name, description)).GroupId;
        }

        public static void DeleteGroup(Guid groupId)
        {
            Garvavik.Put("DeleteGroup", new GroupRequestResponse(groupId));
        }

        public static void UpdateGroup(GroupRequestResponse group)
        {
            Garvavik.Post("UpdateGroup", group);
        }

        public static GroupRequestResponse GetGroup(Guid groupId)
        {
            return Garvavik.Put<GroupRequestResponse>("GetGroup", new GroupRequestResponse(groupId));
        }

        public static void MoveOrganizationNode(Guid newParentId, Guid nodeId)
        {
            // The new parent comes first, then the node to move.
            Garvavik.Post("MoveOrganizationNode", new NewOrganizationNodeRequest(newParentId, new OrganizationNodeRequestResponse(nodeId)));
        }

        public static Guid CreateNewOrganizationNode(string name, string description, Guid parentNodeId)
        {
            return Garvavik.Post<OrganizationNodeRequestResponse>("CreateNewOrganizationNode", new NewOrganizationNodeRequest(parentNodeId, name, description, false)).NodeId;
        }

        public static void DeleteOrganizationNode(Guid nodeId)
        {
            // Unlike users and groups, a node is deleted with DELETE and passes its id as nodeId.
            Garvavik.Delete("DeleteOrganizationNode", new { nodeId });
        }

        public static void UpdateOrganizationNode(OrganizationNodeRequestResponse node)
        {
            Garvavik.Post("UpdateOrganizationNode", node);
        }

        public static OrganizationNodeRequestResponse GetOrganizationNode(Guid nodeId)
        {
            return Garvavik.Put<OrganizationNodeRequestResponse>("GetOrganizationNode", new OrganizationNodeRequestResponse(nodeId));
        }

        public static OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest request)
        {
            return Garvavik.Put<OrganizationNodeRequestResponse>("GetOrganizationNodeChildren", request);
        }

        /// <summary>
        /// The Backend API answers the calendars' models, kept under the name of the calendar table.
        /// </summary>
        public static CalendarList GetCalendars()
        {
            // The list is wrapped so the result exposes it as a Calendar property rather than as a
            // bare list.
            return new CalendarList { Calendar = Garvavik.Get<List<CalendarModel>>("GetCalendars", null) };
        }

        public static List<NotificationSenderModel> GetNotifiers()
        {
            return Garvavik.Get<List<NotificationSenderModel>>("GetNotificationSenders", null);
        }

        public static List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(UserRequestResponse user)
        {
            // user must not be null. Only its UserId is sent, as userId.
            return Garvavik.Get<List<SimpleSecurityRoleMessage>>("GetSecurityRolesWithUser", new { userId = user.UserId });
        }

        public static List<SimpleSecurityMemberMessage> GetGroupsWithUser(UserRequestResponse user)
        {
            // The back-end operation is GetGroupsWithMember, queried with the user's id as
            // memberId.
            return Garvavik.Get<List<SimpleSecurityMemberMessage>>("GetGroupsWithMember", new { memberId = user.UserId });
        }

        /// <summary>
        /// The shape GetCalendars answers: the calendar models under Calendar.
        /// </summary>
        public class CalendarList
        {
            public List<CalendarModel> Calendar { get; set; }
        }
    }
}
