/*
 * Holds the settings of an asynchronous service step on top of StepConfigBase: the bot id, as an
 * XML attribute, the parameter mappings and the connector taken on time-out.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Steps.Configuration;
using Qframework.Common;


namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class AsyncServiceTaskConfiguration : StepConfigBase
    {
        /// <summary>
        /// Both members start non-null, so a new object has an empty mapping list and an empty
        /// connector name.
        /// </summary>
        public AsyncServiceTaskConfiguration()
        {
            ParameterMappings = new List<IntegrationParameterMapping>();
            TimeOutConnector = string.Empty;
        }


        [XmlAttribute]
        public Guid BotId { get; set; }

        [XmlArray("ParameterMappings")]
        [XmlArrayItem("ParameterMapping")]
        public List<IntegrationParameterMapping> ParameterMappings { get; set; }

        public string TimeOutConnector { get; set; }
    }
}
