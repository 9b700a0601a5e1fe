using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Web.SessionManagement;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The users, groups, organization nodes, calendars and notifiers of the Backend API, called as
    /// the caller's session.
    /// </summary>
    public static class OrganizationInfo
    {
        public static UserRequestResponse GetUserByLogon(UserByLogonRequest request)
        {
            return WebSessionManager.Connector.Put<UserRequestResponse>("GetUserByLogon", request);
        }

        public static List<SimpleUserMessage> GetUsersByExtendedProperties(UsersByExtendedPropertiesRequest request)
        {
            return WebSessionManager.Connector.Put<List<SimpleUserMessage>>("GetUsersByExtendedProperties", request);
        }

        public static List<SimpleUserMessage> GetUsersInGroup(GroupUsersRequest request)
        {
            return WebSessionManager.Connector.Put<List<SimpleUserMessage>>("GetUsersInGroup", request);
        }

        public static List<OrganizationNodeRequestResponse> SearchMembers(SearchMembersRequest request)
        {
            return WebSessionManager.Connector.Put<List<OrganizationNodeRequestResponse>>("SearchMembers", request);
        }

        public static void MoveUser(Guid userId, Guid toNodeId)
        {
            WebSessionManager.Connector.Post("MoveUser", new NewUserRequest(new UserRequestResponse(toNodeId, userId)));
        }

        public static Guid CreateNewUser(string name, string description, Guid userNodeId)
        {
            return WebSessionManager.Connector.Post<UserRequestResponse>("CreateNewUser", new NewUserRequest(userNodeId, name, description)).UserId;
        }

        public static void DeleteUser(Guid userId)
        {
            WebSessionManager.Connector.Put("DeleteUser", new UserRequestResponse(userId));
        }

        public static void UpdateUser(UserRequestResponse user)
        {
            WebSessionManager.Connector.Post("UpdateUser", user);
        }

        public static UserRequestResponse GetUser(Guid userId)
        {
            return WebSessionManager.Connector.Put<UserRequestResponse>("GetUser", new UserRequestResponse(userId));
        }

        public static void MoveGroup(Guid groupId, Guid toNodeId)
        {
            WebSessionManager.Connector.Post("MoveGroup", new NewGroupRequest(new GroupRequestResponse(toNodeId, groupId)));
        }

        public static Guid CreateNewGroup(string name, string description, Guid groupNodeId)
        {
            return WebSessionManager.Connector.Post<GroupRequestResponse>("CreateNewGroup", new NewGroupRequest(groupNodeId, name, description)).GroupId;
        }

        public static void DeleteGroup(Guid groupId)
        {
            WebSessionManager.Connector.Put("DeleteGroup", new GroupRequestResponse(groupId));
        }

        public static void UpdateGroup(GroupRequestResponse group)
        {
            WebSessionManager.Connector.Post("UpdateGroup", group);
        }

        public static GroupRequestResponse GetGroup(Guid groupId)
        {
            return WebSessionManager.Connector.Put<GroupRequestResponse>("GetGroup", new GroupRequestResponse(groupId));
        }

        public static void MoveOrganizationNode(Guid newParentId, Guid nodeId)
        {
            WebSessionManager.Connector.Post("MoveOrganizationNode", new NewOrganizationNodeRequest(newParentId, new OrganizationNodeRequestResponse(nodeId)));
        }

        public static Guid CreateNewOrganizationNode(string name, string description, Guid parentNodeId)
        {
            return WebSessionManager.Connector.Post<OrganizationNodeRequestResponse>("CreateNewOrganizationNode", new NewOrganizationNodeRequest(parentNodeId, name, description, false)).NodeId;
        }

        public static void DeleteOrganizationNode(Guid nodeId)
        {
            WebSessionManager.Connector.Delete("DeleteOrganizationNode", new { nodeId });
        }

        public static void UpdateOrganizationNode(OrganizationNodeRequestResponse node)
        {
            WebSessionManager.Connector.Post("UpdateOrganizationNode", node);
        }

        public static OrganizationNodeRequestResponse GetOrganizationNode(Guid nodeId)
        {
            return WebSessionManager.Connector.Put<OrganizationNodeRequestResponse>("GetOrganizationNode", new OrganizationNodeRequestResponse(nodeId));
        }

        public static OrganizationNodeRequestResponse GetOrganizationNodeChildren(OrganizationNodeChildrenRequest request)
        {
            return WebSessionManager.Connector.Put<OrganizationNodeRequestResponse>("GetOrganizationNodeChildren", request);
        }

        /// <summary>
        /// The Backend API answers the calendars' models, kept under the name of the calendar table.
        /// </summary>
        public static CalendarList GetCalendars()
        {
            return new CalendarList { Calendar = WebSessionManager.Connector.Get<List<CalendarModel>>("GetCalendars", null) };
        }

        public static List<NotifierMessage> GetNotifiers()
        {
            return WebSessionManager.Connector.Get<List<NotifierMessage>>("GetNotifiers", null);
        }

        public static List<SimpleSecurityRoleMessage> GetSecurityRolesWithUser(UserRequestResponse user)
        {
            return WebSessionManager.Connector.Get<List<SimpleSecurityRoleMessage>>("GetSecurityRolesWithUser", new { userId = user.UserId });
        }

        public static List<SimpleSecurityMemberMessage> GetGroupsWithUser(UserRequestResponse user)
        {
            return WebSessionManager.Connector.Get<List<SimpleSecurityMemberMessage>>("GetGroupsWithUser", new { userId = user.UserId });
        }

        public class CalendarList
        {
            public List<CalendarModel> Calendar { get; set; }
        }
    }
}
