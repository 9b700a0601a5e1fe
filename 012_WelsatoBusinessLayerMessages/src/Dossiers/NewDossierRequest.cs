/*
 * A session-bound request to start a new dossier from a procedure template. The constructor
 * overloads optionally add a sub-class and a procedure version, and whatever is not supplied stays
 * Guid.Empty.
 */
using Qframework.BackEnd.Messages;
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class NewDossierRequest : BaseRequestWithSession
    {
        private Guid _ProcedureTemplateId;
        private Guid _ProcedureTemplateSubClassId;
        /// <summary>
        /// The explicit Guid.Empty matches the default. With new NewDossierRequest(t), both
        /// ProcedureTemplateSubClassId and ProcedureVersionId read Guid.Empty, and only the
        /// three-argument overload sets a version.
        /// </summary>
        private Guid _ProcedureVersionId = Guid.Empty;

        public NewDossierRequest()
        {
        }

        public NewDossierRequest( Guid procedureTemplateId)
        {
            this._ProcedureTemplateId = procedureTemplateId;
        }

        public NewDossierRequest(Guid procedureTemplateId, Guid procedureTemplateSubClassId)
        {
            this._ProcedureTemplateId = procedureTemplateId;
            this._ProcedureTemplateSubClassId = procedureTemplateSubClassId;
        }

        public NewDossierRequest(Guid procedureTemplateId, Guid procedureTemplateSubClassId, Guid procedureVersionId)
        {
            this._ProcedureTemplateId = procedureTemplateId;
            this._ProcedureTemplateSubClassId = procedureTemplateSubClassId;
            this._ProcedureVersionId = procedureVersionId;
        }

        /// <summary>
        /// As XML attributes, these identifiers need their public setters so XmlSerializer can
        /// restore them after the parameterless constructor runs.
        /// </summary>
        [XmlAttribute()]
        public Guid ProcedureTemplateId
        {
            get { return this._ProcedureTemplateId; }
            set { this._ProcedureTemplateId = value; }
        }

        [XmlAttribute()]
        public Guid ProcedureTemplateSubClassId
        {
            get { return this._ProcedureTemplateSubClassId; }
            set { this._ProcedureTemplateSubClassId = value; }
        }

        [XmlAttribute()]
        public Guid ProcedureVersionId
        {
            get { return this._ProcedureVersionId; }
            set { this._ProcedureVersionId = value; }
        }
    }
}
