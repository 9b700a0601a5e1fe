/*
 * Describes a dossier to import. It adds the actuations to bring in, a PDF and fusion details to
 * DossierMessage. Fused holds further ImportDossierMessage instances, so one message can carry a
 * tree of dossiers nested to any depth.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable]
    public class ImportDossierMessage : DossierMessage
    {
        /// <summary>
        /// Neither list is created here. Both stay null until a caller assigns them, so readers
        /// must check before iterating.
        /// </summary>
        private List<ImportActuationMessage> _NewActuations;
        private List<ImportDossierMessage> _Fused;
        /// <summary>
        /// FusedToId is a non-nullable Guid whose unset value is Guid.Empty, while FusedDate is
        /// nullable and stays null when not set.
        /// </summary>
        private Guid _FusedToId;
        private DateTime? _FusedDate;
        private byte[] _PdfContent;

        public List<ImportActuationMessage> NewActuations
        {
            get { return this._NewActuations; }
            set { this._NewActuations = value; }
        }

        public List<ImportDossierMessage> Fused
        {
            get { return this._Fused; }
            set { this._Fused = value; }
        }

        public Guid FusedToId
        {
            get { return this._FusedToId; }
            set { this._FusedToId = value; }
        }

        public DateTime? FusedDate
        {
            get { return this._FusedDate; }
            set { this._FusedDate = value; }
        }

        public byte[] PdfContent
        {
            get { return this._PdfContent; }
            set { this._PdfContent = value; }
        }
    }
}
