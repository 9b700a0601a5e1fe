/*
 * A session-bound request to lend a physical file. It carries the movement, an optional alert and
 * free-text comments. The file identifier is not stored: it is read through Movement to satisfy
 * IPhysicalFileMessage.
 */
using Welsato.BusinessLayer.Messages.ProcedureTemplates;
using Qframework.BackEnd.Messages.Interfaces;
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class LendPhysicalFileRequest : IRequestWithSession, IMessageWithComments, IPhysicalFileMessage
    {
        private PhysicalFileMovementMessage _Movement;
        private DossierAlertMessage _Alert;
        private Guid _SessionId;
        private String _Comments;

        public PhysicalFileMovementMessage Movement
        {
            get { return this._Movement; }
            set { this._Movement = value; }
        }
        
        public DossierAlertMessage Alert
        {
            get { return this._Alert; }
            set { this._Alert = value; }
        }

        public Guid SessionId
        {
            get { return this._SessionId; }
            set { this._SessionId = value; }
        }

        /// <summary>
        /// This property is read-only with no backing field, so it is recomputed on each read.
        /// XmlSerializer does not write get-only properties like this one.
        /// </summary>
        public Guid FileId
        {
            get 
            {
                // When there is no movement, this returns Guid.Empty instead of throwing. Callers
                // through IPhysicalFileMessage therefore always get a value, and must treat
                // Guid.Empty as "no file".
                if (this.Movement == null)
                    return Guid.Empty;
                return this.Movement.FileId;
            }
        }

        public String Comments
        {
            get { return this._Comments; }
            set { this._Comments = value; }
        }
    }
}
