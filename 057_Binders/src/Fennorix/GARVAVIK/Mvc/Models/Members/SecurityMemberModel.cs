using System;
using Qframework.Common;

namespace Fennorix.GARVAVIK.Mvc.Models.Members
{
    /// <summary>
    /// A user, group, node or role as a member of another item.
    /// </summary>
    public class SecurityMemberModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public SecurityMemberType SecurityMemberType { get; set; }
    }
}
