using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Models.Security;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using System;
using System.Collections.Generic;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Converts between the business messages of the Backend API and the messages of the services.
    /// </summary>
    public class Transformer
    {
        /// <summary>
        /// Transforma un mensaje de solicitud de usuario en un mensaje de negocios de usuario.
        /// </summary>
        /// <param name="requestUser">Mensaje de solicitud de usuario.</param>
        /// <param name="user">Mensaje de negocios de usuario.</param>
        internal static void TransformItem(UserMessage requestUser, UserRequestResponse user)
        {
            user.CalendarId = requestUser.CalendarId;
            user.Description = requestUser.Description;
            user.Email = requestUser.Email;
            user.Enabled = requestUser.Enabled;

            // A null collection in the request is skipped, which leaves the target's collection as
            // it was rather than clearing it.
            if (requestUser.ExtendedProperties != null)
            {
                foreach (ExtendedPropertyMessage extendedProperty in requestUser.ExtendedProperties)
                {
                    // Keys go in with Add, so a duplicate key in the request stops the transform
                    // partway through, with the earlier fields already set.
                    user.ExtendedProperties.Add(extendedProperty.Key, extendedProperty.Value);
                }
            }

            user.IMAddress = requestUser.IMAddress;
            user.LdapPath = requestUser.LdapPath;
            user.LoginName = requestUser.LoginName;
            user.Name = requestUser.Name;
            user.NodeId = requestUser.NodeId;

            if (requestUser.NotificationServices != null)
            {
                foreach (SimpleNotifierMessage notificationService in requestUser.NotificationServices)
                {
                    // The mail format is handed over as given and the last argument is always an
                    // empty string, whatever the request carries.
                    user.NotificationServices.Add(new Fennorix.BusinessLayer.Messages.Organization.NotifierMessage(notificationService.ServiceName, notificationService.Enabled, notificationService.MailFormat, string.Empty));
                }
            }

            user.SecurityProviderId = requestUser.SecurityProviderId;

            if (requestUser.SecurityRoles != null)
            {
                foreach (SecurityRoleMessage securityRole in requestUser.SecurityRoles)
                {
                    // The row comes from the role table but is only part of it once AddRoleRow
                    // runs, so it has to be filled before it is added.
                    Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow responseRole = user.SecurityRoles.Role.NewRoleRow();

                    Transformer.TransformItem(securityRole, responseRole);

                    user.SecurityRoles.Role.AddRoleRow(responseRole);
                }
            }

            if (requestUser.Substitutions != null)
            {
                foreach (SubstitutionMessage substitution in requestUser.Substitutions)
                {
                    SubstituteMessage itemTasksSubstitution = new SubstituteMessage();

                    Transformer.TransformItem(substitution, itemTasksSubstitution);

                    user.Substitutions.Add(itemTasksSubstitution);
                }
            }

            // The request's Id becomes the user id; a user built from a NewFlow-style request
            // without an Id gets the type's default.
            user.UserId = requestUser.Id;
        }

        /// <summary>
        /// Copies an API group into a business group; managers, members and roles become rows in
        /// their tables, and null request lists are skipped.
        /// </summary>
        internal static void TransformItem(GroupMessage requestGroup, GroupRequestResponse group)
        {
            group.Description = requestGroup.Description;
            group.Enabled = requestGroup.Enabled;

            if (requestGroup.ExtendedProperties != null)
            {
                foreach (ExtendedPropertyMessage extendedProperty in requestGroup.ExtendedProperties)
                {
                    group.ExtendedProperties.Add(extendedProperty.Key, extendedProperty.Value);
                }
            }

            group.GroupId = requestGroup.Id;
            group.LdapPath = requestGroup.LdapPath;

            if (requestGroup.Managers != null)
            {
                foreach (SecurityMemberMessage manager in requestGroup.Managers)
                {
                    Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow responseManager = group.Managers.SecurityMember.NewSecurityMemberRow();

                    Transformer.TransformItem(manager, responseManager);

                    group.Managers.SecurityMember.AddSecurityMemberRow(responseManager);
                }
            }

            if (requestGroup.Members != null)
            {
                foreach (SecurityMemberMessage member in requestGroup.Members)
                {
                    // The business group keeps its members by id.
                    group.Members.Add(member.Id);
                }
            }

            group.Name = requestGroup.Name;
            group.NodeId = requestGroup.NodeId;

            if (requestGroup.SecurityRoles != null)
            {
                foreach (SecurityRoleMessage securityRole in requestGroup.SecurityRoles)
                {
                    Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow responseRole = group.SecurityRoles.Role.NewRoleRow();

                    Transformer.TransformItem(securityRole, responseRole);

                    group.SecurityRoles.Role.AddRoleRow(responseRole);
                }
            }
        }

        /// <summary>
        /// Copies an API organization node into a business node; unlike groups, request members are
        /// not copied, only managers and roles.
        /// </summary>
        internal static void TransformItem(OrganizationNodeMessage requestNode, OrganizationNodeRequestResponse node)
        {
            node.Description = requestNode.Description;
            node.Enabled = requestNode.Enabled;

            if (requestNode.ExtendedProperties != null)
            {
                foreach (ExtendedPropertyMessage extendedProperty in requestNode.ExtendedProperties)
                {
                    node.ExtendedProperties.Add(extendedProperty.Key, extendedProperty.Value);
                }
            }

            node.IsWorkQueue = requestNode.IsWorkQueue;
            node.LdapPath = requestNode.LdapPath;

            if (requestNode.Managers != null)
            {
                foreach (SecurityMemberMessage manager in requestNode.Managers)
                {
                    Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow responseManager = node.Managers.SecurityMember.NewSecurityMemberRow();

                    Transformer.TransformItem(manager, responseManager);

                    node.Managers.SecurityMember.AddSecurityMemberRow(responseManager);
                }
            }

            node.Name = requestNode.Name;
            node.NodeId = requestNode.Id;
            node.ParentNodeId = requestNode.ParentNodeId;

            if (requestNode.SecurityRoles != null)
            {
                foreach (SecurityRoleMessage securityRole in requestNode.SecurityRoles)
                {
                    Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow responseRole = node.SecurityRoles.Role.NewRoleRow();

                    Transformer.TransformItem(securityRole, responseRole);

                    node.SecurityRoles.Role.AddRoleRow(responseRole);
                }
            }

            // A work queue always gets a configuration object, even when the request sends none,
            // so later code can read it without a null check; validity then keeps its defaults.
            if (requestNode.IsWorkQueue)
            {
                node.WorkQueueConfiguration = new Fennorix.BusinessLayer.Messages.Organization.WorkQueueConfigurationMessage();

                if (requestNode.WorkQueueConfiguration != null)
                {
                    node.WorkQueueConfiguration.DefinesValidity = requestNode.WorkQueueConfiguration.DefinesValidity;
                    node.WorkQueueConfiguration.ValidFrom = requestNode.WorkQueueConfiguration.ValidFrom;
                    node.WorkQueueConfiguration.ValidTo = requestNode.WorkQueueConfiguration.ValidTo;
                }
            }
        }

        /// <summary>
        /// Builds the API user from the business user; every collection is read without a null
        /// check, so the business user must have all of them set.
        /// </summary>
        internal static void TransformItem(UserRequestResponse user, UserMessage responseUser)
        {
            responseUser.Email = user.Email;
            responseUser.Enabled = user.Enabled;

            List<ExtendedPropertyMessage> responseExtendedProperties = new List<ExtendedPropertyMessage>();

            // Properties come out in the dictionary's key enumeration order, and that order is not
            // guaranteed.
            foreach (string key in user.ExtendedProperties.Keys)
            {
                responseExtendedProperties.Add(new ExtendedPropertyMessage() { Key = key, Value = user.ExtendedProperties[key] });
            }

            responseUser.ExtendedProperties = responseExtendedProperties.ToArray();
            responseUser.Id = user.UserId;
            responseUser.Name = user.Name;
            responseUser.NodeId = user.NodeId;
            responseUser.Description = user.Description;
            responseUser.SecurityProviderId = user.SecurityProviderId;
            responseUser.LoginName = user.LoginName;
            responseUser.CalendarId = user.CalendarId;
            List<SimpleNotifierMessage> responseNotifiers = new List<SimpleNotifierMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Organization.NotifierMessage notifier in user.NotificationServices)
            {
                responseNotifiers.Add(new SimpleNotifierMessage(notifier.Enabled, notifier.SelectedMailFormat, notifier.ServiceName));
            }

            responseUser.NotificationServices = responseNotifiers.ToArray();

            List<SecurityRoleMessage> responseRoles = new List<SecurityRoleMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow role in user.SecurityRoles.Role)
            {
                SecurityRoleMessage responseRole = new SecurityRoleMessage();
                Transformer.TransformItem(role, responseRole);
                responseRoles.Add(responseRole);
            }

            responseUser.SecurityRoles = responseRoles.ToArray();

            List<SubstitutionMessage> responseSubstitutions = new List<SubstitutionMessage>();

            foreach (SubstituteMessage substitution in user.Substitutions)
            {
                SubstitutionMessage responseSubstitution = new SubstitutionMessage();
                Transformer.TransformItem(substitution, responseSubstitution);

                responseSubstitutions.Add(responseSubstitution);
            }

            responseUser.Substitutions = responseSubstitutions.ToArray();
            responseUser.IMAddress = user.IMAddress;
            responseUser.LdapPath = user.LdapPath;
        }

        /// <summary>
        /// Flat projection used for lists: only identity, email, enablement and extended properties
        /// come across.
        /// </summary>
        internal static SimpleUserMessage TransformItem(Fennorix.BusinessLayer.Messages.Organization.SimpleUserMessage user)
        {
            var responseUser = new SimpleUserMessage();
            responseUser.Email = user.Email;
            responseUser.IsEnabled = user.IsEnabled;

            var responseExtendedProperties = new List<ExtendedPropertyMessage>();

            foreach (string key in user.ExtendedProperties.Keys)
            {
                responseExtendedProperties.Add(new ExtendedPropertyMessage() { Key = key, Value = user.ExtendedProperties[key] });
            }

            responseUser.ExtendedProperties = responseExtendedProperties.ToArray();
            responseUser.Id = user.Id;
            responseUser.Name = user.Name;
            responseUser.LoginName = user.LoginName;

            return responseUser;
        }

        /// <summary>
        /// RoleId must hold Guid text; anything else makes new Guid throw.
        /// </summary>
        internal static void TransformItem(Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow role, SecurityRoleMessage responseRole)
        {
            responseRole.Description = role.Description;
            responseRole.Enabled = role.IsEnabled;
            // Role type is not set here, so it keeps the API message's default.
            responseRole.Id = new Guid(role.RoleId);
            responseRole.Name = role.Name;
        }

        internal static void TransformItem(SecurityProviderModel provider, SecurityProviderMessage responseProvider)
        {
            responseProvider.Enabled = provider.IsEnabled;
            responseProvider.Fqdn = provider.Fqdn;
            responseProvider.Id = provider.SecurityProviderId;
            responseProvider.Name = provider.Name;
            responseProvider.NetBiosName = provider.NetBiosName;
            responseProvider.ServiceType = GlobalizationHelper.ParseEnum<DirectoryServiceType>(provider.ServiceType);
        }

        /// <summary>
        /// A node shown as a security member always gets type Node and keeps its parent id.
        /// </summary>
        internal static void TransformItem(OrganizationNodeRequestResponse member, SecurityMemberMessage responseMember)
        {
            responseMember.Enabled = member.Enabled;
            responseMember.Id = member.NodeId;
            responseMember.MemberType = MemberType.Node;
            responseMember.Name = member.Name;
            responseMember.ParentNodeId = member.ParentNodeId;
        }

        internal static void TransformItem(GroupRequestResponse group, GroupMessage responseGroup)
        {
            responseGroup.Description = group.Description;
            responseGroup.Enabled = group.Enabled;

            List<ExtendedPropertyMessage> responseExtendedProperties = new List<ExtendedPropertyMessage>();

            foreach (string key in group.ExtendedProperties.Keys)
            {
                responseExtendedProperties.Add(new ExtendedPropertyMessage() { Key = key, Value = group.ExtendedProperties[key] });
            }

            responseGroup.ExtendedProperties = responseExtendedProperties.ToArray();

            responseGroup.Id = group.GroupId;
            responseGroup.LdapPath = group.LdapPath;

            List<SecurityMemberMessage> responseManagers = new List<SecurityMemberMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow member in group.Managers.SecurityMember)
            {
                SecurityMemberMessage responseManager = new SecurityMemberMessage();
                Transformer.TransformItem(member, responseManager);

                responseManagers.Add(responseManager);
            }

            responseGroup.Managers = responseManagers.ToArray();

            List<SecurityMemberMessage> responseMembers = new List<SecurityMemberMessage>();

            foreach (Guid member in group.Members)
            {
                SecurityMemberMessage responseMember = new SecurityMemberMessage() { Id = member };

                responseMembers.Add(responseMember);
            }

            responseGroup.Members = responseMembers.ToArray();
            responseGroup.Name = group.Name;
            responseGroup.NodeId = group.NodeId;

            List<SecurityRoleMessage> responseRoles = new List<SecurityRoleMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow role in group.SecurityRoles.Role)
            {
                SecurityRoleMessage responseRole = new SecurityRoleMessage();
                Transformer.TransformItem(role, responseRole);

                responseRoles.Add(responseRole);
            }

            responseGroup.SecurityRoles = responseRoles.ToArray();
        }

        /// <summary>
        /// Node members are read from Members, but only managers and roles are assigned to the
        /// response.
        /// </summary>
        internal static void TransformItem(OrganizationNodeRequestResponse node, OrganizationNodeMessage responseNode)
        {
            responseNode.Description = node.Description;
            responseNode.Enabled = node.Enabled;

            List<ExtendedPropertyMessage> responseExtendedProperties = new List<ExtendedPropertyMessage>();

            foreach (string key in node.ExtendedProperties.Keys)
            {
                responseExtendedProperties.Add(new ExtendedPropertyMessage() { Key = key, Value = node.ExtendedProperties[key] });
            }

            responseNode.ExtendedProperties = responseExtendedProperties.ToArray();

            responseNode.Id = node.NodeId;
            responseNode.IsWorkQueue = node.IsWorkQueue;
            responseNode.LdapPath = node.LdapPath;

            List<SecurityMemberMessage> responseManagers = new List<SecurityMemberMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow member in node.Managers.SecurityMember)
            {
                SecurityMemberMessage responseManager = new SecurityMemberMessage();
                Transformer.TransformItem(member, responseManager);

                responseManagers.Add(responseManager);
            }

            responseNode.Managers = responseManagers.ToArray();

            List<SecurityMemberMessage> responseMembers = new List<SecurityMemberMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow member in node.Members.SecurityMember)
            {
                SecurityMemberMessage responseMember = new SecurityMemberMessage();
                Transformer.TransformItem(member, responseMember);

                responseMembers.Add(responseMember);
            }

            responseNode.Name = node.Name;
            responseNode.ParentNodeId = node.ParentNodeId;

            List<SecurityRoleMessage> responseRoles = new List<SecurityRoleMessage>();

            foreach (Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow role in node.SecurityRoles.Role)
            {
                SecurityRoleMessage responseRole = new SecurityRoleMessage();
                Transformer.TransformItem(role, responseRole);

                responseRoles.Add(responseRole);
            }

            responseNode.SecurityRoles = responseRoles.ToArray();

            // When IsWorkQueue is set the business node must carry a configuration, or reading it
            // throws.
            if (node.IsWorkQueue)
            {
                responseNode.WorkQueueConfiguration = new WorkQueueConfigurationMessage();
                responseNode.WorkQueueConfiguration.DefinesValidity = node.WorkQueueConfiguration.DefinesValidity;
                responseNode.WorkQueueConfiguration.ValidFrom = node.WorkQueueConfiguration.ValidFrom;
                responseNode.WorkQueueConfiguration.ValidTo = node.WorkQueueConfiguration.ValidTo;
            }
        }

        /// <summary>
        /// Order matters: IsNode is checked before IsGroup, because nodes are also flagged as
        /// groups.
        /// </summary>
        internal static void TransformItem(SecurityMemberModel member, SecurityMemberMessage responseMember)
        {
            responseMember.Enabled = member.IsEnabled;
            responseMember.Id = member.Id;

            if (member.IsNode)
            {
                responseMember.MemberType = MemberType.Node;
            }
            else if (member.IsGroup)
            {
                responseMember.MemberType = MemberType.Group;
            }
            else
            {
                responseMember.MemberType = MemberType.User;
            }

            responseMember.Name = member.Name;
        }

        /// <summary>
        /// Recurses over SubNodes, so the whole subtree comes back in one message. response.Node
        /// must already exist, and a cycle in SubNodes would never end.
        /// </summary>
        internal static void TransformItem(OrganizationNodeRequestResponse node, OrganizationNodeTreeMessage response)
        {
            // A leaf node gets an empty Children array, not null.
            List<OrganizationNodeTreeMessage> children = new List<OrganizationNodeTreeMessage>();

            TransformItem(node, response.Node);

            foreach (OrganizationNodeRequestResponse subNode in node.SubNodes)
            {
                OrganizationNodeTreeMessage child = new OrganizationNodeTreeMessage();

                TransformItem(subNode, child);

                children.Add(child);
            }

            response.Children = children.ToArray();
        }

        internal static void TransformItem(Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow member, SecurityMemberMessage responseMember)
        {
            responseMember.Enabled = member.Enabled;
            responseMember.Id = new Guid(member.MemberId);

            if (member.IsNode)
            {
                // Parsing by name yields the same values as the enum members; if a member is
                // renamed, this fails at run time rather than at compile time.
                responseMember.MemberType = (MemberType)Enum.Parse(typeof(MemberType), "Node");
            }
            else if (member.IsGroup)
            {
                responseMember.MemberType = (MemberType)Enum.Parse(typeof(MemberType), "Group");
            }
            else
            {
                responseMember.MemberType = (MemberType)Enum.Parse(typeof(MemberType), "User");
            }

            responseMember.Name = member.Name;
        }

        internal static void TransformItem(SimpleSecurityMemberMessage member, SecurityMemberMessage responseMember)
        {
            responseMember.Enabled = member.IsEnabled;
            responseMember.Id = member.Id;

            if (member.IsNode)
            {
                responseMember.MemberType = MemberType.Node;
            }
            else if (member.IsGroup)
            {
                responseMember.MemberType = MemberType.Group;
            }
            else
            {
                responseMember.MemberType = MemberType.User;
            }

            responseMember.Name = member.Name;
        }

        /// <summary>
        /// The simple role has no enabled flag, so the response role always reports enabled.
        /// </summary>
        internal static void TransformItem(SimpleSecurityRoleMessage role, SecurityRoleMessage responseRole)
        {
            responseRole.Description = role.Description;
            responseRole.Enabled = true;
            responseRole.Id = role.Id;
            responseRole.Name = role.Name;

            switch (role.RoleType)
            {
                case SecurityRoleType.User:
                    responseRole.RoleType = RoleType.User;
                    break;
                case SecurityRoleType.Group:
                    responseRole.RoleType = RoleType.Group;
                    break;
                // Any unknown role type falls back to Role, so the field is never left unset.
                case SecurityRoleType.Role: default:
                    responseRole.RoleType = RoleType.Role;
                    break;
            }
        }

        internal static void TransformItem(SubstitutionMessage requestSubstitution, SubstituteMessage substitution)
        {
            substitution.From = requestSubstitution.From;
            substitution.MemberId = requestSubstitution.SubstituteId;
            substitution.To = requestSubstitution.To;
        }

        /// <summary>
        /// Every string column is set to a non-null value, since a typed DataSet row may reject
        /// null for a string column; Type is always empty here.
        /// </summary>
        internal static void TransformItem(SecurityRoleMessage requestRole, Fennorix.BusinessLayer.Messages.Security.SecurityRoleMessage.RoleRow role)
        {
            role.Description = requestRole.Description ?? string.Empty;
            role.IsEnabled = requestRole.Enabled;
            // The Guid is stored as text, and the reverse transform parses it back with new Guid,
            // so both sides depend on the same textual form.
            role.RoleId = Convert.ToString(requestRole.Id);
            role.Name = requestRole.Name ?? string.Empty;
            role.Type = string.Empty;
        }

        /// <summary>
        /// Description, email and LDAP path are always blank, because the API member carries only
        /// id, name, enabled state and type.
        /// </summary>
        internal static void TransformItem(SecurityMemberMessage requestMember, Fennorix.BusinessLayer.Messages.Security.SecurityMemberMessage.SecurityMemberRow member)
        {
            member.Description = string.Empty;
            member.Email = string.Empty;
            member.Enabled = requestMember.Enabled;
            member.LdapPath = string.Empty;
            member.MemberId = requestMember.Id.ToString();

            // A node is flagged as both node and group. The reverse transforms test IsNode before
            // IsGroup, so this round-trips back to Node. A type outside the three cases leaves
            // both flags unset.
            switch (requestMember.MemberType)
            {
                case MemberType.User:
                    member.IsNode = false;
                    member.IsGroup = false;
                    break;
                case MemberType.Group:
                    member.IsNode = false;
                    member.IsGroup = true;
                    break;
                case MemberType.Node:
                    member.IsNode = true;
                    member.IsGroup = true;
                    break;
            }

            member.Name = requestMember.Name;
        }

        internal static void TransformItem(SubstituteMessage substitution, SubstitutionMessage responseSubstitution)
        {
            responseSubstitution.From = substitution.From;
            responseSubstitution.SubstituteId = substitution.MemberId;
            responseSubstitution.To = substitution.To;
        }
    }
}
