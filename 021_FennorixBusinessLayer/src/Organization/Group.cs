using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Security;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Organization
{
    /// <summary>
    /// A group of a node; its members are users, groups or nodes.
    /// </summary>
    public class Group : SecurityMember
    {
        public Group()
        {
            MemberType = SecurityMemberType.Group;
        }

        public Group(Guid id) : this()
        {
            Id = id;
        }

        /// <summary>
        /// The group a role of one group stands for (the role carries its id and name).
        /// </summary>
        public Group(SecurityRole role) : this(role.Id)
        {
            Name = role.Name;
        }

        public List<Guid> Members { get; set; } = new List<Guid>();

        public Guid ManagerId { get; set; }
    }
}
