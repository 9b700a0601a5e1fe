/*
 * A session-bound request to create an actuation in a dossier from a specific template and
 * template version. All three identifiers are written as XML attributes.
 */
using Qframework.BackEnd.Messages;
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class NewActuationRequest : BaseRequestWithSession, IDossierMessage
    {
        private Guid _DossierId;
        private Guid _ActuationTemplateId;
        private Guid _ActuationTemplateVersionId;

        /// <summary>
        /// Parameterless constructor required by XmlSerializer to rebuild this type.
        /// </summary>
        public NewActuationRequest()
        {
        }

        /// <summary>
        /// Creates the request for the given case file, template and template version.
        /// </summary>
        public NewActuationRequest(Guid dossierId, Guid actuationTemplateId, Guid actuationTemplateVersionId)
        {
            // The values are stored as given with no checks, so Guid.Empty passes through
            // unchanged.
            this._DossierId = dossierId;
            this._ActuationTemplateId = actuationTemplateId;
            this._ActuationTemplateVersionId = actuationTemplateVersionId;
        }

        /// <summary>
        /// Each property has a public setter because XmlSerializer assigns the attributes after
        /// calling the parameterless constructor. Without the setters, the values would be lost on
        /// deserialization.
        /// </summary>
        [XmlAttribute()]
        public Guid DossierId 
        {
            get { return this._DossierId; }
            set { this._DossierId = value; }
        }

        [XmlAttribute()]
        public Guid ActuationTemplateId
        {
            get { return this._ActuationTemplateId; }
            set { this._ActuationTemplateId = value; }
        }

        [XmlAttribute()]
        public Guid ActuationTemplateVersionId
        {
            get { return this._ActuationTemplateVersionId; }
            set { this._ActuationTemplateVersionId = value; }
        }

    }


}
