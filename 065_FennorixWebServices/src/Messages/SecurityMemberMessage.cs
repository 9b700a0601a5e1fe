using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// A user, group or organization node as a member of a group, node or role.
    /// </summary>
    [DataContract]
    public class SecurityMemberMessage
    {
        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public MemberType MemberType { get; set; }

        [DataMember]
        public Guid ParentNodeId { get; set; }
    }
}
