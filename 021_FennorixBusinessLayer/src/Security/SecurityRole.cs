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

        public SecurityRole(string name)
        {
            Name = name;
        }

        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public bool IsEnabled { get; set; } = true;

        public bool IsSystem { get; set; }

        public SecurityRoleType RoleType { get; set; } = SecurityRoleType.Role;

        /// <summary>
        /// The role's members, once filled.
        /// </summary>
        public List<SecurityMember> Members { get; set; } = new List<SecurityMember>();

        /// <summary>
        /// The role's operations on nodes and on packages (by their ids) and in tools, once filled.
        /// </summary>
        public List<KeyValuePair<Guid, string>> NodeOperations { get; set; } = new List<KeyValuePair<Guid, string>>();

        public List<KeyValuePair<Guid, string>> PackageOperations { get; set; } = new List<KeyValuePair<Guid, string>>();

        public List<KeyValuePair<string, string>> ToolOperations { get; set; } = new List<KeyValuePair<string, string>>();

        /// <summary>
        /// The names of the packages of PackageOperations, when filled with them.
        /// </summary>
        public Dictionary<Guid, string> PackageNames { get; set; } = new Dictionary<Guid, string>();
    }
}
