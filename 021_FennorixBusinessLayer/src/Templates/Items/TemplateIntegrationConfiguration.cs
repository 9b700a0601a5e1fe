using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Fennorix.BusinessLayer.Templates.Items
{
    /// <summary>
    /// What an integration's configuration holds: its parameters, which a service task maps to
    /// flow data or values, its operations, and the name of the one that runs.
    /// </summary>
    [Serializable]
    [XmlRoot("Integration")]
    public class TemplateIntegrationConfiguration
    {
        [XmlAttribute]
        public string ProductionOperationName { get; set; }

        public List<TemplateIntegrationParameter> Parameters { get; set; } = new List<TemplateIntegrationParameter>();

        public List<TemplateIntegrationOperation> OperationVersions { get; set; } = new List<TemplateIntegrationOperation>();
    }
}
