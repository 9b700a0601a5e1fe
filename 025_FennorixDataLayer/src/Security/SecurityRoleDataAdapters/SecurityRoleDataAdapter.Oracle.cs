using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;

namespace Fennorix.DataLayer.Security.SecurityRoleDataAdapters
{
    /// <summary>
    /// The readers of the Oracle schema's role rows (SECURITY_ROLES), which the Oracle adapter's
    /// queries select.
    /// </summary>
    public abstract partial class SecurityRoleDataAdapter
    {
        /// <summary>
        /// The roles of the reader's SECURITY_ROLES rows; the reader stays open.
        /// </summary>
        protected List<SecurityRole> LoadSecurityRoleList(IDataReader reader)
        {
            var roles = new List<SecurityRole>();
            while (reader.Read())
                roles.Add(new SecurityRole(new Guid(Convert.ToString(reader["SECURITYROLE_ID"])))
                {
                    Name = Convert.ToString(reader["NAME"]),
                    Description = Convert.ToString(reader["DESCRIPTION"]),
                    IsEnabled = Convert.ToBoolean(reader["IS_ENABLED"]),
                    IsSystem = Convert.ToBoolean(reader["ISSYSTEM"]),
                    RoleType = (SecurityRoleType)Convert.ToInt32(reader["ROLE_TYPE"])
                });
            return roles;
        }

        /// <summary>
        /// The roles used on a package, from the reader's SECURITY_ROLES rows.
        /// </summary>
        protected List<SecurityRole> LoadPackageRoleList(IDataReader reader)
        {
            return LoadSecurityRoleList(reader);
        }
    }
}
