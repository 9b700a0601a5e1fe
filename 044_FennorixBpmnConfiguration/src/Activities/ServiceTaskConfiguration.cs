/*
 * Holds the settings of a step that calls an integration, found by integration id and version id,
 * along with a connection parameter id, a built-in flag, parameter mappings and an error
 * connector, and it implements IIntegrationConfig.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.Configuration.Interfaces;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class ServiceTaskConfiguration : StepConfigBase, IIntegrationConfig
    {
        public ServiceTaskConfiguration()
        {
            ErrorConnector = String.Empty;
            ParameterMappings = new List<IntegrationParameterMapping>();
        }

        public string ErrorConnector { get; set; }

        public Guid IntegrationId { get; set; }
        public Guid IntegrationVersionId { get; set; }
        public bool IsBuiltIn { get; set; }
        public Guid ConnectionParameterId { get; set; }

        /// <summary>
        /// Serialized as a ParameterMappings element that holds one ParameterMapping element for
        /// each item.
        /// </summary>
        [XmlArray("ParameterMappings")]
        [XmlArrayItem("ParameterMapping")]
        public List<IntegrationParameterMapping> ParameterMappings { get; set; }
    }
}
