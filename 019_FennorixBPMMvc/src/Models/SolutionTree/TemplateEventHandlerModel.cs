/*
 * Holds one event-handler item of a solution template for the MVC layer and reads integration
 * settings out of handler XML. Most members are plain get/set pairs. ItemType always reports
 * EventHandler, and both enum properties go to JSON as their names rather than numbers.
 * GetIntegrationInfoFromXml walks an XmlReader forward through a fixed element order and returns
 * the integration id and parameter mappings through out parameters. The private
 * LoadHandlerParameters uses ContainerId to seed a dynamic combo box and resets the parameter
 * mapping's current item.
 */
using Fennorix.Common;
using Qframework.Web.Mvc.Models.CustomProperties;
using Fennorix.BPM.Mvc.Models.CustomProperties;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Web.Mvc;
using System.Xml;
using System.Xml.Serialization;
using Fennorix.Steps.Configuration;
using Newtonsoft.Json;
using Qframework.Web.Mvc.Models;

namespace Fennorix.BPM.Mvc.Models.SolutionTree
{
    public class TemplateEventHandlerModel : ITemplateItemModel
    {
        #region Fields

        private Guid id;
        private Guid containerId;
        private string name;
        private string description;
        private int order;
        /// <summary>
        /// Raw handler configuration as an XML document; it is null until assigned.
        /// </summary>
        private XmlDocument handlerInfo;
        private HandlerType handlerType;

        #endregion Fields
        #region Properties

        public Guid Id
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public Guid ContainerId
        {
            get
            {
                return containerId;
            }
            set
            {
                containerId = value;
            }
        }

        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        public string Description
        {
            get
            {
                return description;
            }
            set
            {
                description = value;
            }
        }

        public int Order
        {
            get
            {
                return order;
            }

            set
            {
                order = value;
            }
        }

        /// <summary>
        /// AllowHtml makes MVC skip request validation for this value, so posted XML containing
        /// markup is accepted.
        /// </summary>
        [AllowHtml]
        public XmlDocument HandlerInfo
        {
            get
            {
                return handlerInfo;
            }

            set
            {
                handlerInfo = value;
            }
        }

        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Fennorix.Common.HandlerType HandlerType
        {
            get
            {
                return handlerType;
            }

            set
            {
                handlerType = value;
            }
        }

        /// <summary>
        /// Computed rather than stored, so it cannot be changed and is always EventHandler.
        /// </summary>
        [JsonConverter(typeof(Newtonsoft.Json.Converters.StringEnumConverter))]
        public Fennorix.Common.TemplateItemType ItemType
        {
            get { return TemplateItemType.EventHandler; }
        }

        /// <summary>
        /// Starts as an empty list, so it is never null unless a caller assigns null.
        /// </summary>
        public List<string> Components { get; set; } = new List<string>();

        public bool IgnoreDebugInfo { get; set; }

        #endregion Properties

        /// <summary>
        /// Expects the reader before a root element that has an IntegrationId attribute, followed
        /// by ParameterMapping children. Each child holds, in order, a parameter id element, an
        /// optional ParameterSourceId element and a value element. For example, a mapping with ids
        /// g1 and g2 and value "x" becomes (g1, g2, "x"). Without ParameterSourceId it becomes (g1,
        /// Guid.Empty, "x").
        /// </summary>
        public void GetIntegrationInfoFromXml(XmlReader codeReader, out Guid integrationId, out List<IntegrationParameterMapping> parameterMappings)
        {
            codeReader.Read();
            // The Guid constructor throws if the attribute is missing or not a valid Guid.
            integrationId = new Guid(codeReader.GetAttribute("IntegrationId"));

            // Moves past the root's start tag so the reader sits on the first child element.
            codeReader.ReadStartElement();

            parameterMappings = new List<IntegrationParameterMapping>();
            // Stops at the first node not named ParameterMapping, such as the root's end tag. A
            // root with no mappings yields an empty list.
            while (codeReader.Name == "ParameterMapping")
            {
                // Steps into the mapping; the first child's name is not checked.
                codeReader.Read();
                var integrationParameterId = new Guid(codeReader.ReadElementString());
                var operationParameterId = Guid.Empty;
                if (codeReader.Name == "ParameterSourceId")
                {
                    operationParameterId = new Guid(codeReader.ReadElementString());
                }
                // Whatever element follows supplies the value text, whether or not a source id was
                // present.
                var value = codeReader.ReadElementString();
                parameterMappings.Add(new IntegrationParameterMapping(integrationParameterId, operationParameterId, value));
                // Moves past the ParameterMapping end tag so the loop condition sees the next
                // sibling.
                codeReader.Read();
            }
        }

        private void LoadHandlerParameters(DynamicComboBoxModel dynComboBox, ParameterMappingsModel parameterMapping)
        {
            // The combo box receives the container's id as its only parameter.
            var currentItemId = ContainerId;

            dynComboBox.Parameters = new List<string> { currentItemId.ToString() };
            // The selection is reset to the empty Guid's string form, and the mapping's current
            // item is reset to Guid.Empty.
            dynComboBox.SelectedItemKey = Guid.Empty.ToString();

            parameterMapping.CurrentItemId = Guid.Empty;
        }
    }
}
