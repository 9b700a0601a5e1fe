using System;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// A parameter of an integration: the operation's code reads and writes it by name.
    /// </summary>
    [Serializable]
    public class TemplateIntegrationParameter
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        [XmlAttribute]
        public string Name { get; set; }
    }
}
