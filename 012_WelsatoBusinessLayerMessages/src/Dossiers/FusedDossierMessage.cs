/*
 * Pairs a dossier id with a fusion date. Both are written as XML elements, since neither carries
 * an attribute marker.
 */
using System;
using System.Xml.Serialization;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    public class FusedDossierMessage
    {
        private Guid _dossierId;
        private DateTime _fusionDate;


        public Guid DossierId { get { return _dossierId; } set { _dossierId = value; } }
        public DateTime FusionDate { get { return _fusionDate; } set { _fusionDate = value; } }
    }
}
