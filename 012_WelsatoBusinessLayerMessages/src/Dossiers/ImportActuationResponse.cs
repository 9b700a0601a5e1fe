/*
 * Reports the result of importing one actuation: the identifier it received and a code name.
 * ImportDossierResponse collects a list of these.
 */
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    public class ImportActuationResponse
    {
        private Guid _ActuationId;
        private String _CodeName;

        public Guid ActuationId
        {
            get { return this._ActuationId; }
            set { this._ActuationId = value; }
        }

        public String CodeName
        {
            get { return this._CodeName; }
            set { this._CodeName = value; }
        }
    }
}
