using System;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Organization
{
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    public class GroupMessage : ILdapItem
    {
        public string Name { get; set; }
        public string LdapPath { get; set; }
    }
}
