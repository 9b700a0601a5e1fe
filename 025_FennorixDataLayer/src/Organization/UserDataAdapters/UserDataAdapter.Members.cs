using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Messages.Security;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Packages;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Fennorix.DataLayer.Security.SecurityMemberDataAdapters;
using Qframework.Common;
using Qframework.Common.Collections;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization.UserDataAdapters
{
    /// <summary>
    /// A user's substitutes and managers, the users a member stands for, his security descriptors,
    /// external logon, users by extended properties and by node operation, and the history of his
    /// roles, node and substitutes.
    /// </summary>
    public partial class UserDataAdapter : IUserDataAdapter
    {
        /// <summary>
        /// Each access builds a new adapter bound to this adapter's tenant, so a TenantId set later
        /// is picked up.
        /// </summary>
        private SecurityMemberReferencesDataAdapter History => new SecurityMemberReferencesDataAdapter { TenantId = TenantId };

        private GroupDataAdapter Groups => new GroupDataAdapter { TenantId = TenantId };

        /// <summary>
        /// Drops repeated ids, keeping the first occurrence, and drops any user whose login name is
        /// still null after Fill. Read sets it only when a row of this tenant matches. An empty
        /// input gives an empty list.
        /// </summary>
        private List<User> Users(IEnumerable<Guid> ids, DataAccessContext context)
        {
            return ids.Distinct().Select(id =>
            {
                var user = new User(id);
                Fill(user, context);
                return user;
            }).Where(user => user.LoginName != null).ToList();
        }

        /// <summary>
        /// The users the user substitutes now.
        /// </summary>
        public virtual List<User> GetSubstituted(User user, DataAccessContext context)
        {
            return Users(GetUserSubstitutedMembers(user.Id, TenantId, context), context);
        }

        /// <summary>
        /// Uses a new adapter on the given tenant, not necessarily this one's. A substitution
        /// counts only while From &lt;= now &lt;= To; both ends are inclusive and compared in UTC.
        /// </summary>
        public virtual IEnumerable<Guid> GetUserSubstitutedMembers(Guid userId, Guid tenantId, DataAccessContext context)
        {
            DateTime now = DateTime.UtcNow;
            return new UserDataAdapter { TenantId = tenantId }.GetSubstitutions(userId, true, context).Where(s => s.From <= now && now <= s.To).Select(s => s.UserId).ToList();
        }

        /// <summary>
        /// The users who substitute the user now.
        /// </summary>
        public virtual List<User> GetSubstitutes(User user, DataAccessContext context)
        {
            DateTime now = DateTime.UtcNow;
            // Uses the same inclusive window as GetUserSubstitutedMembers, but looks from the
            // substituted side, so it yields substitute ids.
            return Users(GetSubstitutions(user.Id, false, context).Where(s => s.From <= now && now <= s.To).Select(s => s.SubstituteId), context);
        }

        public virtual bool IsSubstitute(User substitute, User substituted, DataAccessContext context)
        {
            // Checks within this adapter's tenant.
            return GetUserSubstitutedMembers(substitute.Id, TenantId, context).Contains(substituted.Id);
        }

        /// <summary>
        /// The users who manage the member: its group's manager and the managers of the nodes above it.
        /// </summary>
        public virtual List<User> GetManagersOf(SecurityMember member, DataAccessContext context)
        {
            // Keeps only managers that are users; managers of other member types are dropped.
            // Order follows GetMemberManagers.
            return Users(new SecurityMemberDataAdapter { TenantId = TenantId }.GetMemberManagers(member, true, context)
                .Where(manager => manager.MemberType == SecurityMemberType.User).Select(manager => manager.Id), context);
        }

        public virtual List<User> GetDirectManagers(SecurityMember member, DataAccessContext context)
        {
            // Takes the first manager in GetManagersOf order; an empty list when there is none.
            return GetManagersOf(member, context).Take(1).ToList();
        }

        public virtual List<User> GetManagedUsers(SecurityMember member, DataAccessContext context)
        {
            return Users(new OrganizationNodeDataAdapter { TenantId = TenantId }.GetManagedUsers(member.Id, context), context);
        }

        public virtual bool IsManagerOf(User manager, User managed, DataAccessContext context)
        {
            // A member carrying only the managed user's id is enough to look up his managers.
            return GetManagersOf(new SecurityMember { Id = managed.Id }, context).Any(user => user.Id == manager.Id);
        }

        public virtual List<User> GetUsersFromMember(SecurityMember member, DataAccessContext context)
        {
            return Users(Groups.ResolveSecurityMember(member.Id, context).Select(user => user.Id), context);
        }

        public virtual List<User> GetUsersFromMembers(List<SecurityMember> members, DataAccessContext context)
        {
            // A user reached through several members is returned once.
            return Users(members.SelectMany(member => Groups.ResolveSecurityMember(member.Id, context)).Select(user => user.Id), context);
        }

        /// <summary>
        /// The operations the user's roles allow in each tool, by tool.
        /// </summary>
        public virtual Dictionary<string, List<string>> GetSecurityDescriptor(User user, DataAccessContext context)
        {
            // Runs one query per tool name found, so a tool where the user holds nothing maps to
            // an empty list. DISTINCT keeps ToDictionary from meeting a duplicate key.
            return OrganizationSql.Read("SELECT DISTINCT tool_name FROM security_role_tool_operation", reader => reader.GetString(0), context)
                .ToDictionary(tool => tool, tool => GetToolSecurityDescriptor(user, tool, context));
        }

        public virtual List<string> GetOrganizationNodeSecurityDescriptor(User user, OrganizationNode node, DataAccessContext context)
        {
            return GetOrganizationNodeSecurityDescriptor(user, node.Id, context);
        }

        public virtual List<string> GetPackageSecurityDescriptor(User user, Package package, DataAccessContext context)
        {
            return GetPackageSecurityDescriptor(user, package.Id, context);
        }

        public virtual List<Guid> GetUserGroups(User user, DataAccessContext context)
        {
            return Groups.GetGroupsWithMember(user.Id, context).Select(group => group.Id).ToList();
        }

        public virtual bool FillForExternalLogon(User user, DataAccessContext context)
        {
            // Returns false and leaves the user as it was when no user of the tenant has this key.
            return Read(user, "SELECT " + UserColumns + " AND external_provider_key = @key", user.ExternalProviderKey, context);
        }

        public virtual void SetExternalProviderKey(User user, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE app_user SET external_provider_key = @key WHERE tenant_id = @tenant AND id = @id", context,
                "key", user.ExternalProviderKey, "tenant", TenantId, "id", user.Id);
        }

        public virtual List<User> GetUsersByExtendedProperty(string propertyName, int value, DataAccessContext context)
        {
            // Formats with the invariant culture so the number matches stored text whatever the
            // thread culture. For example, 1000 is always "1000".
            return GetUsersByExtendedProperty(propertyName, value.ToString(System.Globalization.CultureInfo.InvariantCulture), context);
        }

        public virtual List<User> GetUsersByExtendedProperty(string propertyName, string value, DataAccessContext context)
        {
            return GetUsersByExtendedProperties(new XmlSerializableDictionary<string, string> { { propertyName, value } }, false, context);
        }

        /// <summary>
        /// The users whose extended properties hold all the values (any of them when isOr).
        /// </summary>
        public virtual List<User> GetUsersByExtendedProperties(XmlSerializableDictionary<string, string> properties, bool isOr, DataAccessContext context)
        {
            // Loads every member's properties and filters in memory. Ids that are not users fall
            // out in Users.
            Dictionary<Guid, Dictionary<string, string>> stored = GetExtendedProperties(context);
            // A property matches only when its name is present and the value is equal under
            // case-sensitive ordinal comparison.
            Func<Dictionary<string, string>, KeyValuePair<string, string>, bool> holds = (values, property) => values.TryGetValue(property.Key, out string value) && value == property.Value;
            // With no properties, All is true and returns every member that has any stored
            // property, while Any returns nobody.
            return Users(stored.Where(member => isOr ? properties.Any(p => holds(member.Value, p)) : properties.All(p => holds(member.Value, p))).Select(member => member.Key), context);
        }

        /// <summary>
        /// The enabled users who hold the operation on the node.
        /// </summary>
        public virtual List<User> GetUsersWithNodeOperation(OrganizationNode node, string operation, DataAccessContext context)
        {
            // Issues one descriptor query per enabled user. Users keeps the name order, since the
            // ids are already unique.
            return Users(OrganizationSql.Read("SELECT id FROM app_user WHERE tenant_id = @tenant AND enabled ORDER BY name", reader => reader.GetGuid(0), context, "tenant", TenantId)
                .Where(id => GetOrganizationNodeSecurityDescriptor(new User(id), node.Id, context).Contains(operation)), context);
        }

        /// <summary>
        /// The users the roles' members stand for.
        /// </summary>
        public virtual List<User> ResolveAllowedUsers(List<SecurityRole> permissions, DataAccessContext context)
        {
            var roles = DataAdapterFactory.Instance.GetSecurityRoleDataAdapter(TenantId);
            // Resolves each role's members to users; a user reached through several roles or
            // groups appears once.
            return Users(permissions.SelectMany(role => roles.GetSecurityMembers(role, context)).SelectMany(member => Groups.ResolveSecurityMember(member.Id, context))
                .Select(user => user.Id), context);
        }

        public virtual List<Substitution> GetSubstitutedByUser(User user, DataAccessContext context)
        {
            return GetSubstitutions(user.Id, true, context);
        }

        public virtual void FillSubstitutions(User user, DataAccessContext context)
        {
            user.Substitutions = GetSubstitutions(user.Id, false, context);
        }

        public virtual void UpdateSubstitutions(User user, DataAccessContext context)
        {
            UpdateSubstitutions(user.Id, user.Substitutions, context);
        }

        public virtual void CreateHistory(User user, SecurityRole securityRole, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Role", securityRole.Id, new PermissionHistoryResponse { RoleName = securityRole.Name, MemberName = user.Name }, action, userId, context);
        }

        public virtual void CreateHistory(User user, OrganizationNode parentNode, CrudOperation action, Guid userId, DataAccessContext context)
        {
            History.CreateHistory("Parent", parentNode.Id, new PermissionHistoryResponse { ItemName = parentNode.Name, MemberName = user.Name }, action, userId, context);
        }

        public virtual void CreateHistory(Substitution substitution, User user, CrudOperation action, Guid userId, DataAccessContext context)
        {
            // Loads the substitute only to record his name.
            var substitute = new User(substitution.SubstituteId);
            Fill(substitute, context);
            // Records the period as two sortable timestamps (yyyy-MM-ddTHH:mm:ss) joined by a
            // slash.
            History.CreateHistory("Substitute", user.Id, new PermissionHistoryResponse
            {
                MemberName = user.Name,
                ItemName = substitute.Name,
                Operation = substitution.From.ToString("s") + "/" + substitution.To.ToString("s")
            }, action, userId, context);
        }
    }
}
