using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class GroupMessage : ILdapItem
    {
        public string Name { get; set; }
        public string LdapPath { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Defaults to true, so a group read or built without an Enabled value counts as enabled.
        /// </summary>
        public bool Enabled { get; set; } = true;
        /// <summary>
        /// The login names of the group's users.
        /// </summary>
        public List<string> Members { get; set; } = new List<string>();
    }
}
