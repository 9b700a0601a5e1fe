/*
 * Expands a security role into the users it covers, lazily: nothing is read until the result is
 * enumerated. A user-type role yields one filled user. A group-type role yields its group's users.
 * Any other role loads its members, yields users directly and expands the rest as groups. A user
 * reached twice is yielded twice.
 */
using System.Collections.Generic;

using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
	public abstract partial class SecurityRoleDataAdapter : GenericDataAdapter<SecurityRole>, ISecurityRoleDataAdapter
	{
		public IEnumerable<User> GetAssignedMembersAsUsers(SecurityRole role, DataAccessContext context)
		{
			IGroupDataAdapter groupDataAdapter = DataAdapterFactory.Instance.GetGroupDataAdapter(base.TenantId);
			bool isUserRole = role.RoleType == SecurityRoleType.User;
			bool isGroupRole = role.RoleType == SecurityRoleType.Group;
			if (isUserRole)
			{
				User user = new User(role);
				DataAdapterFactory.Instance.GetUserDataAdapter(base.TenantId).Fill(user, context);
				yield return user;
			}
			else if (isGroupRole)
			{
				Group group = new Group(role);
				DataAdapterFactory.Instance.GetGroupDataAdapter(base.TenantId).Fill(group, context);
				foreach (User item in groupDataAdapter.GetGroupUsers(group, context))
				{
					yield return item;
				}
			}
			else
			{
				FillSecurityMembers(role, context);
				foreach (SecurityMember member in role.Members)
				{
					// Every member that is not a User is cast to Group, so any other member
					// subtype throws InvalidCastException here.
					if (!(member is User))
					{
						foreach (User item in groupDataAdapter.GetGroupUsers((Group)member, context))
						{
							yield return item;
						}
						continue;
					}
					yield return (User)member;
				}
			}
		}
	}
}
