/*
 * Exposes organization and security directory operations as ASMX web methods covering users,
 * groups, organization nodes, roles, providers, calendars and notifiers. Read methods build a
 * business request, usually scoped at OrganizationNodeRequest.RootNodeId, call OrganizationInfo or
 * SecurityInfo, and copy each result into a web message through Transformer.TransformItem.
 * Calendars go through OrganizationExportHelper.Transform instead. Write methods run the other
 * way: they transform the incoming message into a new business object and then pass it to the
 * update call. The class holds no fields, and every web method enables session.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.Services;
using System.Collections.Generic;

using Qframework.Web;
using Qframework.Web.SessionManagement;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.Web.Common;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common.Collections;
using Fennorix.Export;
using Fennorix.Export.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Node;

namespace Fennorix.Web.Services
{
    using Fennorix.Web.Services.Messages;

	[WebService(Namespace = "http://tempuri.org/")]
	[WebServiceBinding(ConformsTo = WsiProfiles.BasicProfile1_1)]
	[ToolboxItem(false)]
	public class WebOrganization : WebService
	{
        [WebMethod(EnableSession = true)]
        public UserMessage GetUserByLogon(string logon)
        {
            // The null check has to come first because the separator tests below call Contains on
            // the logon.
            if (logon == null)
                throw new ArgumentNullException("logon");

            string domain = null;
            string name = null;

            if(logon.Contains("\\"))
            {
                var splittedLogon = logon.Split(new string[] {"\\"}, StringSplitOptions.None);
                domain = splittedLogon[0];
                name = splittedLogon[1];
            }
            else if(logon.Contains("@"))
            {
                // The pattern's unescaped dots match any character.
                System.Text.RegularExpressions.Regex validateEmailRegex = new System.Text.RegularExpressions.Regex("^[_a-z0-9-]+(.[_a-z0-9-]+)*@[a-z0-9-]+(.[a-z0-9-]+)*(\\.[a-z]{2,4})$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                if (validateEmailRegex.IsMatch(logon))
                {
                    name = logon;
                    domain = DirectoryServiceType.OAuth.ToString();
                }
                else
                {
                    // A non-matching "@" logon is split around the separator. For example,
                    // "user@corp" fails the pattern because it has no trailing dotted part, so it
                    // gives name "user" and domain "corp".
                    var splittedLogon = logon.Split(new string[] {"@"}, StringSplitOptions.None);
                    name = splittedLogon[0];
                    domain = splittedLogon[1];
                }
            }
            else
            {
                // A logon with neither a backslash nor "@" is rejected before any directory lookup
                // is made.
                throw new ArgumentException(Properties.Resources.InvalidLogon);
            }

            var userRequest = new UserByLogonRequest()
                                  {
                                      Domain = domain,
                                      LoginName = name,
                                      NodeId = OrganizationNodeRequest.RootNodeId
                                  };
            var user = OrganizationInfo.GetUserByLogon(userRequest);
            // This two-argument TransformItem fills the target passed in, so the method returns a
            // new UserMessage populated from the business user.
            var user2 = new UserMessage();
            Transformer.TransformItem(user, user2);
            return user2;
        }

        [WebMethod(EnableSession = true)]
        public SimpleUserMessage[] GetUsersByExtendedProperties(ExtendedPropertyMessage[] properties, RestrictionType restrictionType)
        {
            if (properties == null)
                throw new ArgumentNullException("properties");

            // Only RestrictionType.Or sets IsOr to true; any other value gives false.
            UsersByExtendedPropertiesRequest request = new UsersByExtendedPropertiesRequest { IsOr = restrictionType == RestrictionType.Or, NodeId = OrganizationNodeRequest.RootNodeId };
            request.Properties = new XmlSerializableDictionary<string, string>();
            // Null entries in the array are skipped without any error, and each remaining entry
            // adds its key and value to the new Properties dictionary.
            foreach (ExtendedPropertyMessage e in properties.Where(e => e != null))
                request.Properties.Add(e.Key, e.Value);
            
            var users = OrganizationInfo.GetUsersByExtendedProperties(request);
            var simpleUsers = new List<SimpleUserMessage>();
            foreach (var user in users)
            {
                // The one-argument overload of TransformItem returns the converted message instead
                // of filling a target.
                simpleUsers.Add(Transformer.TransformItem(user));
            }
            return simpleUsers.ToArray();
        }

        [WebMethod(EnableSession = true)]
        public SimpleUserMessage[] GetUsersInGroup(Guid groupId, bool excludeSubNodeMembers)
        {
            // The excludeSubNodeMembers flag is passed straight through, and the lookup is scoped
            // at the root node.
            var users = OrganizationInfo.GetUsersInGroup(new GroupUsersRequest() { GroupId = groupId, ExcludeSubNodeMembers = excludeSubNodeMembers, NodeId = OrganizationNodeRequest.RootNodeId });
            var simpleUsers = new List<SimpleUserMessage>();
            foreach (var user in users)
            {
                simpleUsers.Add(Transformer.TransformItem(user));
            }
            return simpleUsers.ToArray();
        }

        [WebMethod(EnableSession = true)]
        public SecurityMemberMessage GetSecurityMemberByName(string name)
        {
            // UseLike false asks for an exact-name search, and each result is an organization node
            // tree with nested SubNodes.
            var members = OrganizationInfo.SearchMembers(new SearchMembersRequest() { Name = name, NodeId = OrganizationNodeRequest.RootNodeId, UseLike = false });
            // An empty result raises a general Exception carrying the MemberNotFound resource
            // text.
            if (members.Count == 0)
                throw new Exception(Properties.Resources.MemberNotFound);
            OrganizationNodeRequestResponse parent = members[0];
            OrganizationNodeRequestResponse grandParent = null;
            // The loop follows the first sub-node at each level down to the deepest node, and
            // grandParent trails one level behind. For a chain root→A→B, parent ends at B and
            // grandParent at A. If the first result has no sub-nodes, grandParent stays null.
            while (parent.SubNodes.Count > 0)
            {
                grandParent = parent;
                parent = parent.SubNodes[0];
            }
            var securityMemberMessage = new SecurityMemberMessage();
            if (parent.Members.SecurityMember.Count > 0)
            {
                // When the deepest node holds security members, only the first one is returned,
                // and its ParentNodeId is set to the node that contains it.
                Transformer.TransformItem(parent.Members.SecurityMember[0], securityMemberMessage);
                securityMemberMessage.ParentNodeId = parent.NodeId;
            }
            else
            {
                //en caso de no tener grupos, cambio el padre por su propio padre
                if (grandParent != null)
                    parent.ParentNodeId = grandParent.NodeId;
                // Here the node itself is transformed. Its ParentNodeId was overwritten just
                // above, so the message carries the grandparent's id; with no grandparent, the
                // node's own ParentNodeId is kept.
                Transformer.TransformItem(parent, securityMemberMessage);
            }
            return securityMemberMessage;
        }

        [WebMethod(EnableSession = true)]
        public void MoveUser(Guid userId, Guid toNodeId)
        {
            OrganizationInfo.MoveUser(userId, toNodeId);
        }
        
        /// <summary>
        /// Creates a new user with the specified name in a node.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public Guid CreateUser(string name, string description, Guid userNodeId)
        {
            return OrganizationInfo.CreateNewUser(name, description, userNodeId);
        }

        [WebMethod(EnableSession = true)]
        public void DeleteUser(Guid userId)
        {
            OrganizationInfo.DeleteUser(userId);
        }

        [WebMethod(EnableSession = true)]
        public void ModifyUser(UserMessage user)
        {
            if (user == null)
                throw new ArgumentNullException("user");

            UserRequestResponse businessUser = new UserRequestResponse();
            // The business object starts empty, so any property that Transformer does not copy
            // from the message reaches UpdateUser with its default value.
            Transformer.TransformItem(user, businessUser);
            OrganizationInfo.UpdateUser(businessUser);
        }

        [WebMethod(EnableSession = true)]
        public UserMessage GetUser(Guid userId)
        {
            var userBusiness = OrganizationInfo.GetUser(userId);
            var user = new UserMessage();
            Transformer.TransformItem(userBusiness, user);
            return user;
        }

        [WebMethod(EnableSession = true)]
        public void MoveGroup(Guid groupId, Guid toNodeId)
        {
            OrganizationInfo.MoveGroup(groupId, toNodeId);
        }

        [WebMethod(EnableSession = true)]
        public Guid CreateGroup(string name, string description, Guid groupNodeId)
        {
            return OrganizationInfo.CreateNewGroup(name, description, groupNodeId);
        }

        [WebMethod(EnableSession = true)]
        public void DeleteGroup(Guid groupId)
        {
            OrganizationInfo.DeleteGroup(groupId);
        }

        [WebMethod(EnableSession = true)]
        public void ModifyGroup(GroupMessage group)
        {
            if (group == null)
                throw new ArgumentNullException("group");

            GroupRequestResponse businessGroup = new GroupRequestResponse();
            // The group update follows the same pattern: fields that Transformer does not map keep
            // their defaults.
            Transformer.TransformItem(group, businessGroup);
            OrganizationInfo.UpdateGroup(businessGroup);
        }

        [WebMethod(EnableSession = true)]
        public GroupMessage GetGroup(Guid groupId)
        {
            var groupBusiness = OrganizationInfo.GetGroup(groupId);
            var group = new GroupMessage();
            Transformer.TransformItem(groupBusiness, group);
            return group;
        }

        [WebMethod(EnableSession = true)]
        public void MoveOrganizationNode(Guid newParentId, Guid nodeId)
        {
            // The argument order differs from MoveUser and MoveGroup: the new parent id comes
            // first and the moved node second.
            OrganizationInfo.MoveOrganizationNode(newParentId, nodeId);
        }

        [WebMethod(EnableSession = true)]
        public Guid CreateOrganizationNode(string name, string description, Guid parentNodeId)
        {
            return OrganizationInfo.CreateNewOrganizationNode(name, description, parentNodeId);
        }

        [WebMethod(EnableSession = true)]
        public void DeleteOrganizationNode(Guid nodeId)
        {
            OrganizationInfo.DeleteOrganizationNode(nodeId);
        }

        [WebMethod(EnableSession = true)]
        public void ModifyOrganizationNode(OrganizationNodeMessage node)
        {
            if (node == null)
                throw new ArgumentNullException("node");

            OrganizationNodeRequestResponse businessNode = new OrganizationNodeRequestResponse();
            // The node update also sends whatever Transformer copies into an empty business node,
            // and nothing else.
            Transformer.TransformItem(node, businessNode);
            OrganizationInfo.UpdateOrganizationNode(businessNode);
        }

        [WebMethod(EnableSession = true)]
        public OrganizationNodeMessage GetOrganizationNode(Guid nodeId)
        {
            var businessNode = OrganizationInfo.GetOrganizationNode(nodeId);
            var node = new OrganizationNodeMessage();
            Transformer.TransformItem(businessNode, node);
            return node;
        }

        [WebMethod(EnableSession = true)]
        public OrganizationNodeTreeMessage GetOrganizationNodeChildren(Guid nodeId, bool recursive)
        {
            // Disabled nodes are always excluded, and recursive decides whether the tree goes
            // below the node's direct children.
            OrganizationNodeRequestResponse children = OrganizationInfo.GetOrganizationNodeChildren(new OrganizationNodeChildrenRequest
            {
                NodeId = nodeId,
                Recursive = recursive,
                IncludeDisabledNodes = false
            });
            var result = new OrganizationNodeTreeMessage();
            // The whole returned tree is handed to a single TransformItem call that fills an
            // OrganizationNodeTreeMessage.
            Transformer.TransformItem(children, result);
            return result;
        }

        [WebMethod(EnableSession = true)]
        public SecurityProviderMessage[] GetSecurityProviders()
        {
            var table = SecurityInfo.GetSecurityProviders();
            var providers = new List<SecurityProviderMessage>();
            foreach (var row in table)
            {
                var downRow = new SecurityProviderMessage();
                // Each provider row is copied into its own message, in the order SecurityInfo
                // returns the rows.
                Transformer.TransformItem(row, downRow);
                providers.Add(downRow);
            }
            return providers.ToArray();
        }

        [WebMethod(EnableSession = true)]
        public Fennorix.Export.Messages.Organization.CalendarMessage[] GetCalendars()
        {
            var table = OrganizationInfo.GetCalendars();
            var calendars = new List<Fennorix.Export.Messages.Organization.CalendarMessage>();

            // Only the Calendar rows of the returned table are used, and each one is converted by
            // the export helper.
            foreach (var row in table.Calendar)
            {
                calendars.Add(OrganizationExportHelper.Transform(row));
            }

            return calendars.ToArray();
        }

        [WebMethod(EnableSession = true)]
        public SecurityRoleMessage[] GetSecurityRoles()
        {
            // The roles come from the Role rows of the table that GetRoles returns.
            var table = SecurityInfo.GetRoles(true);
            var roles = new List<SecurityRoleMessage>();
            foreach (var row in table.Role)
            {
                var downRow = new SecurityRoleMessage();
                Transformer.TransformItem(row, downRow);
                roles.Add(downRow);
            }
            return roles.ToArray();
        }
        
        
        /// <summary>
        /// Gets the notifiers.
        /// </summary>
        [WebMethod(EnableSession = true)]
        public NotifierMessage[] GetNotifiers()
        {
            var businessResult = OrganizationInfo.GetNotifiers();
            var result = new List<NotifierMessage>();
            foreach (var businessNotifier in businessResult)
            {
                // A notifier message carries only the enabled flag, the selected mail format and
                // the service name.
                result.Add(new NotifierMessage(businessNotifier.Enabled, businessNotifier.SelectedMailFormat, businessNotifier.ServiceName));
            }
            return result.ToArray();
       }
        

        /// <summary>Gets the security roles with user.</summary>
        /// <param name="userId">The user id.</param>
        [WebMethod(EnableSession = true)]
        public SecurityRoleMessage[] GetSecurityRolesWithUser(Guid userId)
        {
            // A UserRequestResponse scoped at the root node serves as the request and carries only
            // the user id.
            var list = OrganizationInfo.GetSecurityRolesWithUser(new UserRequestResponse { NodeId = OrganizationNodeRequest.RootNodeId, UserId = userId });
            var roles = new List<SecurityRoleMessage>();
            foreach (var simpleRole in list)
            {
                var downRow = new SecurityRoleMessage();
                Transformer.TransformItem(simpleRole, downRow);
                roles.Add(downRow);
            }
            return roles.ToArray();
        }

        [WebMethod(EnableSession = true)]
        public SecurityMemberMessage[] GetGroupsWithUser(Guid userId)
        {
            // The groups lookup uses the same root-scoped user request as the roles lookup above
            // it.
            var list = OrganizationInfo.GetGroupsWithUser(new UserRequestResponse { NodeId = OrganizationNodeRequest.RootNodeId, UserId = userId });
            var members = new List<SecurityMemberMessage>();
            foreach (var simpleMember in list)
            {
                var downRow = new SecurityMemberMessage();
                Transformer.TransformItem(simpleMember, downRow);
                members.Add(downRow);
            }
            return members.ToArray();
        }

        /// <summary>
        /// Gets the security members by extended properties.
        /// </summary>
        /// <param name="properties">The properties.</param>
        /// <param name="includeDisabled">if set to <c>true</c> [include disabled].</param>
        [WebMethod(EnableSession = true)]
        public SecurityMemberMessage[] GetSecurityMembersByExtendedProperties(ExtendedPropertyMessage[] properties, bool includeDisabled)
        {
            // ExtendedProperties is filled directly, without being assigned here, so it has to
            // exist once the request is constructed.
            SecurityMembersListRequest request = new SecurityMembersListRequest{IncludeDisabled = includeDisabled};

            // Null entries are skipped here as well, and each remaining key and value goes into
            // the request's ExtendedProperties.
            foreach (ExtendedPropertyMessage e in properties.Where(e => e != null))
                request.ExtendedProperties.Add(e.Key, e.Value);

            var table = SecurityInfo.GetSecurityMembers(request);
            var result = new List<SecurityMemberMessage>();
            foreach (var row in table)
            {
                var downRow = new SecurityMemberMessage();
                Transformer.TransformItem(row, downRow);
                result.Add(downRow);
            }
            return result.ToArray();
        }   
	}
}
