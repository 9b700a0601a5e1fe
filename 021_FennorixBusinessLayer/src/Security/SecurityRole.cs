using System;
using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Security
{
    /// <summary>
    /// A tenant's security role: its members (users, groups, nodes) get the operations the role
    /// allows in tools, on packages and on organization nodes.
    /// </summary>
    public class SecurityRole
    {
        public SecurityRole()
        {
        }

        public SecurityRole(Guid id)
        {
            Id = id;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool Enabled { get; set; } = true;

        public bool IsSystem { get; set; }

        public SecurityRoleType RoleType { get; set; } = SecurityRoleType.Role;

        public List<Guid> Members { get; set; } = new List<Guid>();
    }
}
