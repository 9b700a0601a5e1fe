/*
 * Returns the outcome of a dossier import in the same shape as ImportDossierMessage: the dossier's
 * identifier, one response per actuation and nested responses for fused dossiers.
 */
using System;
using System.Collections.Generic;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    public class ImportDossierResponse
    {
        private Guid _DossierId;
        /// <summary>
        /// Both lists are null until assigned. The Fused list nests ImportDossierResponse
        /// recursively, matching the request's tree.
        /// </summary>
        private List<ImportActuationResponse> _Actuations;
        private List<ImportDossierResponse> _Fused;

        public Guid DossierId
        {
            get { return this._DossierId; }
            set { this._DossierId = value; }
        }

        public List<ImportActuationResponse> Actuations
        {
            get { return this._Actuations; }
            set { this._Actuations = value; }
        }

        public List<ImportDossierResponse> Fused
        {
            get { return this._Fused; }
            set { this._Fused = value; }
        }
    }
}
