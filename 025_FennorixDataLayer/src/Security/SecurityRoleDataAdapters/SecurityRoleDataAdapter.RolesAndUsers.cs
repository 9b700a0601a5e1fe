using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;
using System.Collections.Generic;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// Abstract base; tenant-specific subclasses supply the record access that GetRoles and
    /// GetUsers call through GenericDataAdapter.
    /// </summary>
    public abstract partial class SecurityRoleDataAdapter : GenericDataAdapter<SecurityRole>, ISecurityRoleDataAdapter
    {
        #region GetRoles
        /// <summary>
        /// Gets one particular role record by a given role name from the table defined in the App.config file.
        /// </summary>
        /// <param name="vRoleName">Role name to retrieve.</param>
        /// <returns>Role object.</returns>
        public List<SecurityRole> GetRoles(string vRoleName)
        {
            SecurityRole role = new SecurityRole(vRoleName);

            List<SecurityRole> roles = new List<SecurityRole>();

            // At most one role is ever returned, because the single SecurityRole instance is
            // filled in place rather than a new object per record.
            if (this.GetAllRecordsByField(role, "RoleName"))
            {
                roles.Add(role);
            }

            return roles;
        }

        /// <summary>
        /// Get all security roles from the database table defined in the App.config file.
        /// </summary>
        /// <returns>All security roles in the table.</returns>
        public List<SecurityRole> GetRoles()
        {
            List<SecurityRole> roles = new List<SecurityRole>();

            // One object per enabled role of the table, each filled as the lookup by name fills it.
            using (DataAccessContext context = new DataAccessContext())
            {
                foreach (SecurityRole found in this.GetSecurityRoles(false, true, context))
                {
                    this.Fill(found, context);
                    roles.Add(found);
                }
            }

            return roles;
        }
        #endregion

        #region GetUsers
        // enumerates users of group including users of nested groups
        public IEnumerable<User> GetUsers(SecurityRole role, string tenantId)
        {
            // Adapters are fetched with this adapter's TenantId, while the tenantId argument is
            // what gets passed to each Fill and lookup call.
            IGroupDataAdapter groupDataAdapter = DataAdapterFactory.Instance.GetGroupDataAdapter(this.TenantId);

            if (role.RoleType == SecurityRoleType.UserInRole)
            {
                var user = new User(role);

                ((IDataAdapter<User>)DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId)).Fill(user, tenantId);

                // Iterator method: no lookup runs until the caller enumerates, and each
                // enumeration repeats the database calls.
                yield return user;
            }
            else if (role.RoleType == SecurityRoleType.GroupInRole)
            {
                var group = new Group(role);

                DataAdapterFactory.Instance.GetGroupDataAdapter(this.TenantId).Fill(group, tenantId);

                foreach (var user in groupDataAdapter.GetGroupUsers(group, tenantId))
                {
                    yield return user;
                }
            }
            else
            {
                // Members are loaded into role.Members, so enumerating mutates the passed role.
                this.FillSecurityMembers(role, tenantId);

                foreach (var member in role.Members)
                {
                    if (member is User user)
                    {
                        yield return user;

                    }
                    else
                    {
                        // Any member that is not a User is cast to Group; another member type
                        // throws InvalidCastException mid-enumeration.
                        foreach (var groupUser in groupDataAdapter.GetGroupUsers((Group)member, tenantId))
                        {
                            yield return groupUser;
                        }
                    }
                }
            }
        }
        #endregion


    }
}
