using System;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class UserMessage
    {
        public string Name { get; set; }
        public string LoginName { get; set; }
        public string Email { get; set; }
        public string Description { get; set; }
        public string LdapPath { get; set; }
        /// <summary>
        /// Unlike groups and nodes, Enabled has no initializer here, so a user defaults to
        /// disabled.
        /// </summary>
        public bool Enabled { get; set; }
    }
}
