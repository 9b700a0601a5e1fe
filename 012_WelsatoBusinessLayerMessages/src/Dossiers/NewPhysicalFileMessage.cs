/*
 * Wraps a PhysicalFileMessage for adding a file to a dossier. It exposes the file's dossier,
 * identifier and name through the dossier-item interfaces.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class NewPhysicalFileMessage : BaseRequestWithSession, IDossierMessage, INewDossierItemMessage, IPhysicalFileMessage
    {
        private PhysicalFileMessage _PhysicalFile;

        public PhysicalFileMessage PhysicalFile 
        {
            get { return this._PhysicalFile; }
            set { this._PhysicalFile = value; }
        }

        /// <summary>
        /// Unlike LendPhysicalFileRequest.FileId, these getters do not guard against null.
        /// PhysicalFile must be assigned before any of them is read.
        /// </summary>
        public Guid DossierId
        {
            get { return this.PhysicalFile.DossierId; }
        }

        public Guid FileId 
        {
            get { return this.PhysicalFile.FileId; }
        }

        public String Name
        {
            get { return this.PhysicalFile.FileName; }
        }
    }
}
