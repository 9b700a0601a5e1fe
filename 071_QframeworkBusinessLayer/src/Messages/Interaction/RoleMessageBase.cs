using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Qframework.BusinessLayer.Messages.Security;

namespace Qframework.BusinessLayer.Messages.Interaction
{
    /// <summary>
    /// A role of an interaction and the members that fill it.
    /// </summary>
    [Serializable]
    public class RoleMessageBase
    {
        private List<SimpleSecurityMemberMessage> members = new List<SimpleSecurityMemberMessage>();

        [XmlAttribute]
        public Guid RoleId { get; set; }

        public string Name { get; set; }

        public List<SimpleSecurityMemberMessage> Members { get { return members; } set { members = value; } }
    }
}
