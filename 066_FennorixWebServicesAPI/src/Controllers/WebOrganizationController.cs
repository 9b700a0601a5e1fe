/*
 * Exposes organization and security data over HTTP. Each action checks its input, builds a
 * business-layer request or calls an action helper, and converts the response into a service
 * message with Transformer; calendars go through OrganizationExportHelper instead. The
 * OrganizationActions and SecurityActions properties build a new helper around SessionManager on
 * every read, so no helper state carries from one call to the next. Lookups that take a scope use
 * OrganizationNodeRequest.RootNodeId, so they search from the top of the organization tree.
 * Create, move, modify and delete actions forward ids and names unchanged and return only the new
 * Guid or nothing.
 */
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.Export;
using Fennorix.Export.Messages.Organization;
using Fennorix.Mvc.Actions;
using Fennorix.Web.Mvc;
using Fennorix.Web.ServicesAPI.Messages;
using Fennorix.Web.ServicesAPI.Properties;
using Qframework.BusinessLayer.Messages.Security;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using System.Web;
using System.Web.Http;
using SimpleUserMessage = Fennorix.Web.ServicesAPI.Messages.SimpleUserMessage;
using SecurityRoleMessage = Fennorix.Web.ServicesAPI.Messages.SecurityRoleMessage;
using UserMessage = Fennorix.Web.ServicesAPI.Messages.UserMessage;
using GroupMessage = Fennorix.Web.ServicesAPI.Messages.GroupMessage;
using OrganizationNodeMessage = Fennorix.Web.ServicesAPI.Messages.OrganizationNodeMessage;
using SecurityProviderMessage = Fennorix.Web.ServicesAPI.Messages.SecurityProviderMessage;
using NotifierMessage = Fennorix.Web.ServicesAPI.Messages.NotifierMessage;
using CalendarMessage = Fennorix.Export.Messages.Organization.CalendarMessage;
using SecurityMemberMessage = Fennorix.Web.ServicesAPI.Messages.SecurityMemberMessage;

namespace Fennorix.Web.ServicesAPI.Controllers
{
    public class WebOrganizationController : FennorixApiController
    {
        /// <summary>
        /// Each read creates a new helper bound to the current SessionManager, so two reads within
        /// one action give two separate instances.
        /// </summary>
        protected Fennorix.Web.Services.Mvc.OrganizationActions OrganizationActions
        {
            get
            {
                return new Fennorix.Web.Services.Mvc.OrganizationActions(SessionManager);
            }
        }

        /// <summary>
        /// Built fresh on every read in the same way as OrganizationActions.
        /// </summary>
        protected Fennorix.Web.Services.Mvc.SecurityActions SecurityActions
        {
            get
            {
                return new Fennorix.Web.Services.Mvc.SecurityActions(SessionManager);
            }
        }

        /// <summary>
        /// Gets a user by its login name.
        /// </summary>
        /// <param name="logon">User name e-mail or login name (DOMAIN\user or user@domain.example). </param>        
        [HttpGet]
        public UserMessage GetUserByLogon(string logon)
        {
            if (logon == null)
            {
                throw new ArgumentNullException("logon");
            }

            string loginName;
            string domain;

            if (logon.Contains(@"\"))
            {
                // Only the first two pieces are read, so any text after a second backslash is not
                // used.
                var parts = logon.Split(new string[] { @"\" }, StringSplitOptions.None);

                domain = parts[0];
                loginName = parts[1];
            }
            else if (logon.Contains(@"@"))
            {
                // A value in e-mail shape is kept whole as the login name, with case ignored. That
                // shape is a name, '@', a host, then a dot and 2 to 4 letters.
                const string regex = @"^[_a-z0-9-]+(.[_a-z0-9-]+)*@[a-z0-9-]+(.[a-z0-9-]+)*(\.[a-z]{2,4})$";
                var reg = new System.Text.RegularExpressions.Regex(regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

                if (reg.IsMatch(logon))
                {
                    loginName = logon;
                    // Enum ToString gives the member name, so the domain sent is the text 'OAuth'.
                    domain = DirectoryServiceType.OAuth.ToString();
                }
                else
                {
                    // An '@' value not in e-mail shape is read as user@domain. 'user@host' has no
                    // dotted ending, so it fails the pattern and gives login 'user' and domain
                    // 'host'.
                    var parts = logon.Split(new string[] { @"@" }, StringSplitOptions.None);

                    loginName = parts[0];
                    domain = parts[1];
                }
            }
            else
            {
                // A value with neither separator is rejected here, before any business call is
                // made.
                throw new ArgumentException(Resources.InvalidLogon);
            }

            // The lookup is scoped to the root node, so the user is searched across the whole
            // tree.
            var request = new BusinessLayer.Messages.Organization.UserByLogonRequest()
            {
                Domain = domain,
                LoginName = loginName,
                NodeId = OrganizationNodeRequest.RootNodeId
            };

            var response = OrganizationActions.GetUserByLogon(request);

            var result = new UserMessage();

            // The two-argument TransformItem fills the existing result object, which is then
            // returned.
            Transformer.TransformItem(response, result);

            return result;
        }

        [HttpPost]
        public SimpleUserMessage[] GetUsersByExtendedProperties(UserByExtendedPropertiesMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            // A null property list is rejected on its own, because the loop below enumerates it.
            if (inputMessage.Properties == null)
            {
                throw new ArgumentNullException("properties");
            }

            // Only RestrictionType.Or sets IsOr; every other restriction value leaves it false.
            var request = new BusinessLayer.Messages.Organization.UsersByExtendedPropertiesRequest()
            {
                IsOr = inputMessage.RestrictionType == RestrictionType.Or,
                NodeId = OrganizationNodeRequest.RootNodeId,
                Properties = new Qframework.Common.Collections.XmlSerializableDictionary<string, string>()
            };

            // Null entries in the list are skipped rather than rejected, and each non-null pair is
            // copied with its key and value as sent.
            foreach (var property in inputMessage.Properties)
            {
                if (property != null)
                {
                    request.Properties.Add(property.Key, property.Value);
                }
            }

            var response = OrganizationActions.GetUsersByExtendedProperties(request);

            var list = new List<SimpleUserMessage>();

            foreach (var item in response)
            {
                // The one-argument TransformItem overload returns the converted message itself, so
                // no target object is built here.
                list.Add(Transformer.TransformItem(item));
            }

            return list.ToArray();
        }

        [HttpGet]
        public SimpleUserMessage[] GetUsersInGroup(Guid groupId, bool excludeSubNodeMembers)
        {
            // excludeSubNodeMembers is passed through unchanged, and the scope is always the root
            // node.
            var request = new BusinessLayer.Messages.Organization.GroupUsersRequest()
            {
                GroupId = groupId,
                ExcludeSubNodeMembers = excludeSubNodeMembers,
                NodeId = OrganizationNodeRequest.RootNodeId
            };

            var response = OrganizationActions.GetUsersInGroup(request);

            var list = new List<SimpleUserMessage>();

            foreach (var item in response)
            {
                var buffer = Transformer.TransformItem(item);

                list.Add(buffer);
            }

            return list.ToArray();
        }

        [HttpGet]
        public SecurityMemberMessage GetSecurityMemberByName(string name)
        {
            var request = new BusinessLayer.Messages.Security.SearchMembersRequest()
            {
                Name = name,
                NodeId = OrganizationNodeRequest.RootNodeId,
                UseLike = false
            };

            var response = OrganizationActions.SearchMembers(request);

            // An empty result raises a plain Exception carrying the MemberNotFound resource text.
            if (response.Count == 0)
            {
                throw new Exception(Resources.MemberNotFound);
            }

            // Only the first result is used. The loop then follows the first sub-node at each
            // level down to a node with no sub-nodes, keeping the node just above it. For a chain
            // R -> A -> B, orgNodeResponse ends at B and organizationNodeRequestResponse at A; if
            // R has no sub-nodes, the latter stays null.
            var orgNodeResponse = response[0];
            OrganizationNodeRequestResponse organizationNodeRequestResponse = null;

            while (orgNodeResponse.SubNodes.Count > 0)
            {
                organizationNodeRequestResponse = orgNodeResponse;

                orgNodeResponse = orgNodeResponse.SubNodes[0];
            }

            var result = new SecurityMemberMessage();
            // When the deepest node holds a security member, the first member is returned with
            // that node's id as its ParentNodeId.
            if (orgNodeResponse.Members.SecurityMember.Count > 0)
            {
                Transformer.TransformItem(orgNodeResponse.Members.SecurityMember[0], result);
                result.ParentNodeId = orgNodeResponse.NodeId;
            }
            else
            {
                // Otherwise the node itself is returned. Its ParentNodeId is first overwritten in
                // the response object with the id of the node above it in the walked chain. When
                // the first result had no sub-nodes, ParentNodeId keeps whatever the response
                // held.
                if (organizationNodeRequestResponse != null)
                { 
                    orgNodeResponse.ParentNodeId = organizationNodeRequestResponse.NodeId;
                }
                Transformer.TransformItem(orgNodeResponse, result);
            }

            return result;
        }

        [HttpPost]
        public void MoveUser(MoveUserMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            // Both ids are forwarded as sent; no check is made here that the user or node exists.
            OrganizationActions.MoveUser(inputMessage.UserId, inputMessage.ToNodeId);
        }

        [HttpPost]
        public Guid CreateUser(CreateUserMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            // The returned Guid is the id CreateNewUser gives the new user.
            var result = OrganizationActions.CreateNewUser(inputMessage.Name, inputMessage.Description, inputMessage.UserNodeId);

            return result;
        }

        [HttpDelete]
        public void DeleteUser(Guid userId)
        {
            OrganizationActions.DeleteUser(userId);
        }

        [HttpPut]
        public void ModifyUser(UserMessage user)
        {
            if (user == null)
            {
                throw new ArgumentNullException("user");
            }

            // The incoming message is converted into a business UserRequestResponse, the type
            // UpdateUser accepts.
            var userResponse = new BusinessLayer.Messages.Organization.UserRequestResponse();

            Transformer.TransformItem(user, userResponse);

            OrganizationActions.UpdateUser(userResponse);
        }

        [HttpGet]
        public UserMessage GetUser(Guid userId)
        {
            var response = OrganizationActions.GetUser(userId);

            var result = new UserMessage();

            Transformer.TransformItem(response, result);

            return result;
        }

        [HttpPost]
        public void MoveGroup(MoveGroupMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            OrganizationActions.MoveGroup(inputMessage.GroupId, inputMessage.ToNodeId);
        }

        [HttpPost]
        public Guid CreateGroup(CreateGroupMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            var result = OrganizationActions.CreateNewGroup(inputMessage.Name, inputMessage.Description, inputMessage.GroupNodeId);

            return result;
        }

        [HttpDelete]
        public void DeleteGroup(Guid groupId)
        {
            OrganizationActions.DeleteGroup(groupId);
        }

        [HttpPut]
        public void ModifyGroup(GroupMessage group)
        {
            if (group == null)
            {
                throw new ArgumentNullException("group");
            }

            // Same conversion as ModifyUser, into the business GroupRequestResponse that
            // UpdateGroup takes.
            var userResponse = new BusinessLayer.Messages.Organization.GroupRequestResponse();

            Transformer.TransformItem(group, userResponse);

            OrganizationActions.UpdateGroup(userResponse);
        }

        [HttpGet]
        public GroupMessage GetGroup(Guid groupId)
        {
            var response = OrganizationActions.GetGroup(groupId);

            var result = new GroupMessage();
            Transformer.TransformItem(response, result);

            return result;
        }

        [HttpPost]
        public void MoveOrganizationNode(MoveOrganizationNodeMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            // The new parent id is passed first and the node to move second.
            OrganizationActions.MoveOrganizationNode(inputMessage.NewParentId, inputMessage.NodeId);
        }

        [HttpPost]
        public Guid CreateOrganizationNode(CreateOrganizationNodeMessage inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            var result = OrganizationActions.CreateNewOrganizationNode(inputMessage.Name, inputMessage.Description, inputMessage.ParentNodeId);

            return result;
        }

        [HttpDelete]
        public void DeleteOrganizationNode(Guid nodeId)
        {
            OrganizationActions.DeleteOrganizationNode(nodeId);
        }

        [HttpPut]
        public void ModifyOrganizationNode(OrganizationNodeMessage node)
        {
            if (node == null)
            {
                throw new ArgumentNullException("node");
            }

            var organizationNodeResponse = new BusinessLayer.Messages.Organization.OrganizationNodeRequestResponse();

            // Converts the service node message into the business node type that
            // UpdateOrganizationNode accepts.
            Transformer.TransformItem(node, organizationNodeResponse);

            OrganizationActions.UpdateOrganizationNode(organizationNodeResponse);
        }

        [HttpGet]
        public OrganizationNodeMessage GetOrganizationNode(Guid nodeId)
        {
            var response = OrganizationActions.GetOrganizationNode(nodeId);

            var result = new OrganizationNodeMessage();
            Transformer.TransformItem(response, result);

            return result;
        }

        [HttpGet]
        public OrganizationNodeTreeMessage GetOrganizationNodeChildren(Guid nodeId, bool recursive)
        {
            // Disabled nodes are always left out, while recursive is passed through unchanged from
            // the query.
            var request = new BusinessLayer.Messages.Organization.OrganizationNodeChildrenRequest()
            {
                NodeId = nodeId,
                Recursive = recursive,
                IncludeDisabledNodes = false
            };
            var response = OrganizationActions.GetOrganizationNodeChildren(request);

            var OrganizationNode = new OrganizationNodeTreeMessage();

            Transformer.TransformItem(response, OrganizationNode);

            return OrganizationNode;
        }

        [HttpGet]
        public SecurityProviderMessage[] GetSecurityProviders()
        {
            // Providers come from SecurityActions, not OrganizationActions, and each one is mapped
            // in order to a new SecurityProviderMessage.
            var response = SecurityActions.GetSecurityProviders();

            var providers = new List<SecurityProviderMessage>();
            foreach (var item in response)
            {
                var provider = new SecurityProviderMessage();

                Transformer.TransformItem(item, provider);

                providers.Add(provider);
            }

            return providers.ToArray();
        }

        [HttpGet]
        public CalendarMessage[] GetCalendars()
        {
            var response = OrganizationActions.GetCalendars();

            var calendars = new List<CalendarMessage>();
            foreach (var item in response)
            {
                // Calendars are converted with OrganizationExportHelper.Transform into the
                // export-layer CalendarMessage, not through Transformer.
                calendars.Add(OrganizationExportHelper.Transform(item));
            }

            return calendars.ToArray();
        }


        [HttpGet]
        public async Task<SecurityRoleMessage[]> GetSecurityRoles()
        {
            // The cast reaches GetSecurityRolesMessages on the Fennorix.Mvc.Actions
            // SecurityActions type. It is called with an empty string and true, awaited, and then
            // each entry of its Role collection is converted.
            var srm = await ((Fennorix.Mvc.Actions.SecurityActions)SecurityActions).GetSecurityRolesMessages(String.Empty, true);

            var result = new List<SecurityRoleMessage>();

            foreach (var role in srm.Role)
            {
                var securityRoleMessage = new SecurityRoleMessage();

                Transformer.TransformItem(role, securityRoleMessage);

                result.Add(securityRoleMessage);
            }

            return result.ToArray();
        }

        [HttpGet]
        public NotifierMessage[] GetNotifiers()
        {
            // Each notification sender is mapped to one NotifierMessage, keeping the response
            // order.
            var response = OrganizationActions.GetNotificationSenders();

            var senders = new List<NotifierMessage>();
            foreach (var item in response)
            {
                var provider = new NotifierMessage();

                Transformer.TransformItem(item, provider);

                senders.Add(provider);
            }

            return senders.ToArray();
        }

        [HttpGet]
        public SecurityRoleMessage[] GetSecurityRolesWithUser(Guid userId)
        {
            // Roles holding the user are mapped one for one into service SecurityRoleMessage
            // objects.
            var response = OrganizationActions.GetSecurityRolesWithUser(userId);

            var roles = new List<SecurityRoleMessage>();
            foreach (var item in response)
            {
                var role = new SecurityRoleMessage();

                Transformer.TransformItem(item, role);

                roles.Add(role);
            }

            return roles.ToArray();
        }

        [HttpGet]
        public SecurityMemberMessage[] GetGroupsWithUser(Guid userId)
        {
            // Groups come back as security members, so they are mapped to SecurityMemberMessage
            // rather than GroupMessage.
            var response = OrganizationActions.GetGroupsWithUser(userId);

            var groups = new List<SecurityMemberMessage>();
            foreach (var item in response)
            {
                var group = new SecurityMemberMessage();

                Transformer.TransformItem(item, group);

                groups.Add(group);
            }

            return groups.ToArray();
        }

        [HttpPost]
        public SecurityMemberMessage[] GetSecurityMembersByExtendedProperties(SecurityMembersByExtenderPropertiesMessage inputMessage)
        {
            // IncludeDisabled is copied from the message; the filter pairs below go into the
            // request's ExtendedProperties, and null entries are skipped.
            var request = new BusinessLayer.Messages.Security.SecurityMembersListRequest()
            {
                IncludeDisabled = inputMessage.IncludeDisabled
            };

            foreach (var property in inputMessage.Properties)
            {
                if (property != null)
                {
                    request.ExtendedProperties.Add(property.Key, property.Value);
                }
            }

            // Members are fetched through SecurityActions and each one is converted to a
            // SecurityMemberMessage in order.
            var response = SecurityActions.GetSecurityMembers(request);

            var list = new List<SecurityMemberMessage>();

            foreach (var item in response)
            {
                var result = new SecurityMemberMessage();
                Transformer.TransformItem(item, result);
                list.Add(result);
            }

            return list.ToArray();
        }

        [HttpPost]
        public void SaveDefaultUserConfiguration(DefaultUserPropertiesRequest inputMessage)
        {
            if (inputMessage == null)
            {
                throw new ArgumentNullException("inputMessage");
            }

            // The request is forwarded as received, with no conversion step.
            OrganizationActions.SaveDefaultUserConfiguration(inputMessage);
        }

        [HttpGet]
        public DefaultUserPropertiesMessage GetDefaultUserProperties()
        {
            // The business message is returned directly, without a Transformer step.
            return OrganizationActions.GetDefaultUserProperties();
        }
    }
}
