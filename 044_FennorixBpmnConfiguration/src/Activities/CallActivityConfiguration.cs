/*
 * Describes a step that starts a flow from a template: which template and version to use, how data
 * and roles map across, whether to wait, how attachments pass between parent and child, and how
 * the shape is drawn.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Fennorix.Steps.Configuration;

namespace Fennorix.Bpmn.Configuration.Activities
{
    [Serializable]
    public class CallActivityConfiguration : StepConfigBase
    {
        public CallActivityConfiguration()
        {
            DataMappings = new List<ItemMapping>();
            RoleMappings = new List<ItemMapping>();
            // UseProductionVersion is the one flag that starts true; XmlSerializer builds the
            // object through this constructor, so XML without that attribute keeps true.
            UseProductionVersion = true;
        }

        /// <summary>
        /// Guid values tagged XmlAttribute are written as attributes on the element, not as child
        /// elements.
        /// </summary>
        [XmlAttribute]
        public Guid TemplateId { get; set; }

        [XmlAttribute]
        public Guid TemplateVersionId { get; set; }

        public string FlowName { get; set; }
        public string FlowDescription { get; set; }

        [XmlAttribute]
        public bool WaitForCompletion { get; set; }
        public TimeInfo DelayConfiguration { get; set; }

        public List<ItemMapping> DataMappings { get; set; }
        public List<ItemMapping> RoleMappings { get; set; }

        [XmlAttribute]
        public bool AddAttachmentsToChild { get; set; }

        [XmlAttribute]
        public bool UpdateAttachmentsFromChild { get; set; }

        [XmlAttribute]
        public bool IncorporateChildAttachments { get; set; }

        [XmlAttribute]
        public bool UseProductionVersion { get; set; }

        /// <summary>
        /// IsExpanded, Width and Height describe the drawn shape rather than runtime behaviour.
        /// </summary>
        [XmlAttribute]
        public bool IsExpanded { get; set; }

        [XmlAttribute]
        public float Width { get; set; }

        [XmlAttribute]
        public float Height { get; set; }
    }
}
