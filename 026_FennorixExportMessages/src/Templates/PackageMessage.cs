using System;
using System.Xml.Serialization;

namespace Fennorix.Export.Messages.Templates
{
    /// <summary>
    /// An exported package, template or version with everything under it: the file a package
    /// export writes and an import reads. Each kind of item is the XML of the back end's message of
    /// that item (data, roles, data domains, custom forms, parameters, stages, graph).
    /// </summary>
    [Serializable]
    [XmlType(Namespace = "http://schemas.example/fennorix")]
    [XmlRoot("Package", Namespace = "http://schemas.example/fennorix")]
    public class PackageMessage
    {
        [XmlAttribute]
        public Guid Id { get; set; }

        /// <summary>
        /// Container, Template or Version.
        /// </summary>
        [XmlAttribute]
        public string PackageType { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public Guid ProductionVersionId { get; set; }

        public bool NotifyErrorFlows { get; set; }

        public bool IsBpmn { get; set; }

        public bool IsDraft { get; set; }

        public bool AllowStartAsGuest { get; set; }

        public string Data { get; set; }

        public string Roles { get; set; }

        public string DataDomains { get; set; }

        public string CustomForms { get; set; }

        public string Parameters { get; set; }

        public string Stages { get; set; }

        public string Graph { get; set; }

        /// <summary>
        /// The packages, templates or versions under this one.
        /// </summary>
        public PackageMessage[] Packages { get; set; }
    }
}
