using System.Collections.Generic;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization.GroupDataAdapters;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// Represents a data layer component for getting and saving SecurityRoles
    /// </summary>
    public abstract partial class SecurityRoleDataAdapter : GenericDataAdapter<BusinessLayer.Security.SecurityRole>, ISecurityRoleDataAdapter
    {
        /// <summary>
        /// Gets all users authorized by the specified role.
        /// </summary>
        public IEnumerable<User> GetAllAuthorizedUsers(SecurityRole role, DataAccessContext context)
        {
            // This is an iterator: nothing runs until enumeration, so the context must still be
            // open while callers iterate.
            IGroupDataAdapter adapter = DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId);
            bool isEveryone = role.RoleType == SecurityRoleType.Everyone;
            bool isRoleOfGroups = role.RoleType == SecurityRoleType.Groups;

            // An Everyone role yields exactly one User built from the role itself, filled from the
            // user adapter, instead of listing members.
            if (isEveryone)
            {
                User temp = new User(role);
                DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).Fill(temp, context);

                yield return temp;

                yield break;
            }

            if (!isRoleOfGroups)
            {
                FillSecurityMembers(role, context);

                foreach (SecurityMember member in role.Members)
                {
                    // Members are expected to be users or groups; any other member type fails the
                    // Group cast.
                    if (member is User)
                    {
                        yield return (User)member;
                        continue;
                    }

                    // Users are not de-duplicated, so someone in two listed groups, or listed
                    // directly and through a group, is yielded more than once.
                    foreach (User user in adapter.GetGroupUsers((Group)member, context))
                    {
                        yield return user;
                    }
                }

                yield break;
            }
 
            else
            {
                // A Groups role is treated as a single group carrying the role's identity, and its
                // users are yielded.
                Group temp = new Group(role);
                DataAdapterFactory.Instance.GetGroupDataAdapter(TenantId).Fill(temp, context);

                foreach (User user in adapter.GetGroupUsers(temp, context))
                {
                    yield return user;
                }

                yield break;
            }
        }

    }
}
