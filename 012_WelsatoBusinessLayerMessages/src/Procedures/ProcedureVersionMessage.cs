/*
 * Extends the base version message with template and version identifiers, data mappings, actuation
 * versions, an initial path and a link to its procedure. It resolves its section through that
 * procedure.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Procedures
{
    [Serializable]
    public class ProcedureVersionMessage : ProcedureVersionBaseMessage
    {
        public Guid FennorixTemplateId { get; set; }

        public Guid FennorixVersionId { get; set; }

        public Guid DefaultNodeId { get; set; }

        public bool UseFieeIfAvailable { get; set; }

        public List<ProcedureDataMappingMessage> DataMappings { get; set; }

        public List<ActuationTemplateVersionMessage> ActuationVersions { get; set; }

        public ProcedurePathMessage InitialPath { get; set; }

        public ProcedureMessage Procedure { get; set; }

        /// <summary>
        /// Reads through Procedure, so it throws NullReferenceException when Procedure is null.
        /// XmlIgnore keeps this derived value out of the XML.
        /// </summary>
        [XmlIgnore]
        public override Guid SectionId
        {
            get
            {
                return this.Procedure.SectionId;
            }
        }

        /// <summary>
        /// Always reports Version and is left out of the XML.
        /// </summary>
        [XmlIgnore]
        public override Common.DesignerItemType ItemType
        {
            get
            {
                return Common.DesignerItemType.Version;
            }
        }
    }
}
