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

        public List<Guid> Members { get; set; } = new List<Guid>();

        public Guid ManagerId { get; set; }
    }
}
