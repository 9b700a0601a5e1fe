using System;
using System.Runtime.Serialization;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// Security role; RoleType tells which kind of role this entry is.
    /// </summary>
    [DataContract]
    public class SecurityRoleMessage
    {
        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public bool Enabled { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public Guid Id { get; set; }

        [DataMember]
        public RoleType RoleType { get; set; }
    }
}
