/*
 * Expands a security role into the users it covers: a person role yields its one user, a group
 * role yields that group's users, and any other role loads its members and expands each group
 * member. As an iterator it reads nothing until enumerated, so the transaction must stay open
 * until then.
 */
using System.Collections.Generic;
using System.Data;

using Qframework.Common;
using Fennorix.BusinessLayer.Security;
using Fennorix.BusinessLayer.Security.WebConfig;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters {
    /// <summary>
    /// 安全角色数据适配器抽象类
    /// </summary>
    public abstract partial class SecurityRoleDataAdapter : GenericDataAdapter<SecurityRole>, ISecurityRoleDataAdapter {
        /// <summary>
        /// 迭代全部用户(角色成员为用户和用户组，用户组成员可以存在交叉。即可以迭代出重复项)
        /// </summary>
        /// <param name="role">安全角色</param>
        /// <param name="ts">事务对象</param>
        /// <returns>用户迭代器</returns>
        public IEnumerable<User> EnumerateUsers(SecurityRole role, IDbTransaction ts) {
            // Fetched up front because both the group branch and the mixed-member branch list
            // group users through it.
            IGroupDataAdapter groupDataAdapter = DataAdapterFactory.Instance.GetGroupDataAdapter(this.TenantId);
            if (role.RoleType == SecurityRoleType.Person) {
                User user = new User(role);
                // The user is loaded in place, within the same transaction, before being yielded.
                DataAdapterFactory.Instance.GetUserDataAdapter(this.TenantId).Fill(user, ts);
                yield return user;
            }

            else if (role.RoleType == SecurityRoleType.UserGroup) {
                Group group = new Group(role);
                DataAdapterFactory.Instance.GetGroupDataAdapter(this.TenantId).Fill(group, ts);
                foreach (User user in groupDataAdapter.GetGroupUsers(group, ts)) {
                    yield return user;
                }
            }

            else {
                // Members are loaded first because role.Members is read right after.
                this.FillSecurityMembers(role, ts);
                foreach (SecurityMember member in role.Members) {
                    if( member is User ) yield return (User)member;
                    else {
                        // Every member that is not a User is cast to Group, so the code expects
                        // members to be only users or groups.
                        foreach (User user in groupDataAdapter.GetGroupUsers((Group)member, ts)) {
                            yield return user;
                        }
                    }
                }
            }
        }
    }
}
