using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Properties;
using Fennorix.BusinessLayer.Messages.Organization.References;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Security.SecurityRoleDataAdapters;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The security roles of the session's tenant, their members, and the operations they allow in
    /// tools, on packages and on organization nodes.
    /// </summary>
    public partial class SecurityRoleAction : BaseActionWithSession
    {
        public SecurityRoleAction(Guid actionId) : base(actionId)
        {
        }

        public override void Initialize(Guid actionId)
        {
            SessionParameters.Load(actionId);
            base.Initialize(actionId);
        }

        /// <summary>
        /// Fetched from the factory on every read, for the current TenantId.
        /// </summary>
        private SecurityRoleDataAdapter Roles => DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);

        public SecurityRoleMessage GetSecurityRoles(SecurityRoleListRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var message = new SecurityRoleMessage();
                foreach (SecurityRole role in Roles.GetSecurityRoles(req.IncludeDisabled, req.IncludeSystemRoles, context)
                    .Where(role => !req.RoleType.HasValue || (req.RoleType == SecurityRoleType.Normal ? !role.IsSystem : role.RoleType == req.RoleType.Value))
                    .Where(role => string.IsNullOrEmpty(req.FilterName) || role.Name.IndexOf(req.FilterName, StringComparison.OrdinalIgnoreCase) >= 0))
                    AddRoleRow(message, role);
                return message;
            }
        }

        public SecurityRoleMessage GetToolSecurityRoles(SecurityToolOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return WithOperations(Roles.GetToolOperations(req.ToolName, context), req.ToolName, context);
            }
        }

        /// <summary>
        /// Gives each role of the request the operations its rows name in the tool, and no other.
        /// </summary>
        public VoidResponse UpdateToolSecurityRoles(SecurityToolOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                // before must be read ahead of the updates, so that the history compares against
                // the stored state.
                List<KeyValuePair<Guid, string>> before = Roles.GetToolOperations(req.ToolName, context);
                // Unknown roles throw here, before any operation is updated.
                Dictionary<Guid, List<string>> after = OperationsByRole(req.Roles, context);
                // Only the request's roles are updated. Roles it does not list keep their
                // operations on the tool.
                foreach (KeyValuePair<Guid, List<string>> role in after)
                    Roles.UpdateToolOperations(req.ToolName, role.Key, role.Value, context);
                WriteHistory("Tool", null, req.ToolName, before, after, context);
            }
            return new VoidResponse();
        }

        public SecurityRoleMessage GetPackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return WithOperations(Roles.GetPackageOperations(req.PackageId, context), req.PackageId.ToString(), context);
            }
        }

        public VoidResponse UpdatePackageSecurityRoles(SecurityPackageOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                List<KeyValuePair<Guid, string>> before = Roles.GetPackageOperations(req.PackageId, context);
                Dictionary<Guid, List<string>> after = OperationsByRole(req.Roles, context);
                foreach (KeyValuePair<Guid, List<string>> role in after)
                    Roles.UpdatePackageOperations(req.PackageId, role.Key, role.Value, context);
                WriteHistory("Package", req.PackageId, null, before, after, context);
            }
            return new VoidResponse();
        }

        public SecurityRoleMessage GetOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return WithOperations(Roles.GetNodeOperations(req.NodeId, context), req.NodeId.ToString(), context);
            }
        }

        public VoidResponse UpdateOrganizationNodeSecurityRoles(SecurityOrganizationNodeOperationRequest req)
        {
            using (var context = new DataAccessContext())
            {
                List<KeyValuePair<Guid, string>> before = Roles.GetNodeOperations(req.NodeId, context);
                Dictionary<Guid, List<string>> after = OperationsByRole(req.Roles, context);
                foreach (KeyValuePair<Guid, List<string>> role in after)
                    Roles.UpdateNodeOperations(req.NodeId, role.Key, role.Value, context);
                // A missing node leaves the item name null, and the history is still written.
                WriteHistory("Node", req.NodeId, DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId).GetNode(req.NodeId, context)?.Name, before, after, context);
            }
            return new VoidResponse();
        }

        public SimpleSecurityRoleMessage GetSimpleSecurityRoleById(Guid roleId)
        {
            using (var context = new DataAccessContext())
            {
                SecurityRole role = GetRole(roleId, context);
                return new SimpleSecurityRoleMessage(role.Id, role.Name, role.Description, role.RoleType);
            }
        }

        public List<SimpleSecurityRoleMessage> GetSecurityRolesById(GenericItemRequest<List<Guid>> req)
        {
            // A single unknown id makes the whole list throw.
            return req.Item.Select(GetSimpleSecurityRoleById).ToList();
        }

        public List<SimpleSecurityMemberMessage> GetSecurityRoleMembers(SimpleSecurityRoleMessage req)
        {
            using (var context = new DataAccessContext())
            {
                return Roles.GetSecurityMembers(GetRole(req.Id, context), context).Select(SecurityMemberAction.ToSimpleMessage).ToList();
            }
        }

        /// <summary>
        /// The role as a message of one Role row.
        /// </summary>
        public SecurityRoleMessage GetSecurityRoleByRoleId(Guid roleId)
        {
            var message = new SecurityRoleMessage();
            using (var context = new DataAccessContext())
            {
                AddRoleRow(message, GetRole(roleId, context));
            }
            return message;
        }

        public List<OrganizationNodeOperationReference> GetNodeOperationPermissionsWithRoleById(Guid roleId)
        {
            using (var context = new DataAccessContext())
            {
                // GetRole makes an unknown role throw instead of returning an empty list; the tool
                // variant below does the same.
                return GetNodeOperationReferences(Roles, GetRole(roleId, context).Id, context);
            }
        }

        public List<ToolOperationReference> GetToolOperationPermissionsWithRoleById(Guid roleId)
        {
            using (var context = new DataAccessContext())
            {
                return GetToolOperationReferences(Roles, GetRole(roleId, context).Id, context);
            }
        }

        internal static List<OrganizationNodeOperationReference> GetNodeOperationReferences(SecurityRoleDataAdapter roles, Guid roleId, DataAccessContext context)
        {
            return roles.GetRoleNodeOperations(roleId, context).Select(operation => new OrganizationNodeOperationReference
            {
                NodeId = operation.Key.Id,
                NodeName = operation.Key.Name,
                Operation = operation.Value,
                AccessLevel = AccessLevel.Allow
            }).ToList();
        }

        internal static List<ToolOperationReference> GetToolOperationReferences(SecurityRoleDataAdapter roles, Guid roleId, DataAccessContext context)
        {
            return roles.GetRoleToolOperations(roleId, context).Select(operation => new ToolOperationReference
            {
                ToolName = operation.Key,
                Operation = operation.Value,
                AccessLevel = AccessLevel.Allow
            }).ToList();
        }

        /// <summary>
        /// The enabled users that the roles' members stand for.
        /// </summary>
        public SecurityMemberMessage ResolveAllowedUsers(SecurityRoleRequest req)
        {
            using (var context = new DataAccessContext())
            {
                var memberAction = new SecurityMemberAction(ActionGuid);
                var nodes = DataAdapterFactory.Instance.GetOrganizationNodeDataAdapter(TenantId);
                // Each role's members are resolved to enabled users, and Distinct drops users
                // reached more than once.
                List<Guid> users = req.Roles.Role.SelectMany(row => GetRole(new Guid(row.RoleId), context).Members)
                    .SelectMany(member => memberAction.ResolveUsers(member.Id, context)).Distinct().ToList();
                // Users not found as members are left out of the message.
                return SecurityMemberAction.ToMessage(users.Select(id => nodes.GetMember(id, context)).Where(member => member != null));
            }
        }

        /// <summary>
        /// Creates the roles of the request that do not exist yet and updates the others; an empty
        /// name is refused.
        /// </summary>
        public SecurityRoleMessage UpdateSecurityRoles(SecurityRoleRequest req)
        {
            var message = new SecurityRoleMessage();
            using (var context = new DataAccessContext())
            {
                foreach (SecurityRoleMessage.RoleRow row in req.Roles.Role)
                {
                    // A blank or whitespace-only name throws, and rows before it have already been
                    // passed to Create or Update.
                    if (string.IsNullOrWhiteSpace(row.Name))
                        throw new FunctionalException(Resources.SecurityMemberNameRequired);
                    // An empty RoleId means a new role. A non-empty one that is not a GUID throws
                    // FormatException.
                    Guid id = string.IsNullOrEmpty(row.RoleId) ? Guid.Empty : new Guid(row.RoleId);
                    // Disabled and system roles are included, so an existing role of either kind
                    // is updated rather than created again.
                    SecurityRole role = id == Guid.Empty ? null : Roles.GetSecurityRoles(true, true, context).FirstOrDefault(r => r.Id == id);
                    if (role == null)
                    {
                        // A given id that matches no role becomes the id of the new role.
                        role = new SecurityRole(id == Guid.Empty ? Guid.NewGuid() : id) { Name = row.Name, Description = row.Description, IsEnabled = row.IsEnabled };
                        Roles.Create(role, context);
                    }
                    else
                    {
                        // Fill loads the stored role first, so fields the row does not carry
                        // survive the Update.
                        Roles.Fill(role, context);
                        role.Name = row.Name;
                        role.Description = row.Description;
                        role.IsEnabled = row.IsEnabled;
                        Roles.Update(role, context);
                    }
                    AddRoleRow(message, role);
                }
            }
            return message;
        }

        public SecurityRoleMessage EnableSecurityRoles(SecurityRoleRequest req)
        {
            return SetEnabled(req, true);
        }

        public SecurityRoleMessage DisableSecurityRoles(SecurityRoleRequest req)
        {
            return SetEnabled(req, false);
        }

        /// <summary>
        /// Deletes the roles; a system role is refused.
        /// </summary>
        public SecurityRoleMessage DeleteSecurityRoles(SecurityRoleRequest req)
        {
            var message = new SecurityRoleMessage();
            using (var context = new DataAccessContext())
            {
                foreach (SecurityRoleMessage.RoleRow row in req.Roles.Role)
                {
                    SecurityRole role = GetRole(new Guid(row.RoleId), context);
                    // The check is made per row, so roles earlier in the request have already been
                    // dropped when a system role throws.
                    if (role.IsSystem)
                        throw new FunctionalException(Resources.SecurityRoleCannotBeDeleted);
                    Roles.Drop(role, context);
                    AddRoleRow(message, role);
                }
            }
            return message;
        }

        public static void AddRoleRow(SecurityRoleMessage message, SecurityRole role)
        {
            SecurityRoleMessage.RoleRow row = message.Role.NewRoleRow();
            row.RoleId = role.Id.ToString();
            row.Name = role.Name;
            row.Description = role.Description;
            row.IsEnabled = role.IsEnabled;
            row.Type = role.RoleType.ToString();
            message.Role.AddRoleRow(row);
        }

        /// <summary>
        /// Unknown role ids throw. Only IsEnabled changes, since every other field comes from the
        /// stored role.
        /// </summary>
        private SecurityRoleMessage SetEnabled(SecurityRoleRequest req, bool enabled)
        {
            var message = new SecurityRoleMessage();
            using (var context = new DataAccessContext())
            {
                foreach (SecurityRoleMessage.RoleRow row in req.Roles.Role)
                {
                    SecurityRole role = GetRole(new Guid(row.RoleId), context);
                    role.IsEnabled = enabled;
                    Roles.Update(role, context);
                    AddRoleRow(message, role);
                }
            }
            return message;
        }

        private SecurityRole GetRole(Guid roleId, DataAccessContext context)
        {
            // When Fill throws ObjectNotFoundException, it is replaced by one naming the role
            // resource and the id.
            var role = new SecurityRole(roleId);
            try
            {
                Roles.Fill(role, context);
            }
            catch (ObjectNotFoundException)
            {
                throw new ObjectNotFoundException(Resources.SecurityRole + " " + roleId);
            }
            return role;
        }

        /// <summary>
        /// Every enabled role, each with its operations on the item as SecurityOperations rows.
        /// </summary>
        private SecurityRoleMessage WithOperations(List<KeyValuePair<Guid, string>> operations, string itemId, DataAccessContext context)
        {
            var message = new SecurityRoleMessage();
            // The arguments false, true leave disabled roles out and keep system roles, so
            // operations held by a disabled role are not shown.
            foreach (SecurityRole role in Roles.GetSecurityRoles(false, true, context))
            {
                AddRoleRow(message, role);
                foreach (KeyValuePair<Guid, string> operation in operations.Where(o => o.Key == role.Id))
                {
                    SecurityRoleMessage.SecurityOperationsRow row = message.SecurityOperations.NewSecurityOperationsRow();
                    row.RoleId = role.Id.ToString();
                    row.ItemId = itemId;
                    row.Operation = operation.Value;
                    // Every operation row is Allow with inheritance on.
                    row.AccessLevel = (ushort)AccessLevel.Allow;
                    row.ApplyInheritance = true;
                    message.SecurityOperations.AddSecurityOperationsRow(row);
                }
            }
            return message;
        }

        /// <summary>
        /// The operations the message's rows give each of its roles, which must exist.
        /// </summary>
        private Dictionary<Guid, List<string>> OperationsByRole(SecurityRoleMessage roles, DataAccessContext context)
        {
            var result = new Dictionary<Guid, List<string>>();
            foreach (SecurityRoleMessage.RoleRow row in roles.Role)
                result[GetRole(new Guid(row.RoleId), context).Id] = new List<string>();
            foreach (SecurityRoleMessage.SecurityOperationsRow row in roles.SecurityOperations)
                result[new Guid(row.RoleId)].Add(row.Operation);
            return result;
        }
    }
}
