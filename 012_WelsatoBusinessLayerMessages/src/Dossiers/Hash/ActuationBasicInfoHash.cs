/*
 * Flat, serializable snapshot of an actuation together with its dossier and procedure. It holds
 * the actuation's creator, creation date, name, description, node, relative id and template, plus
 * the dossier's id, name, description, relative id, start date and starter user. It has only
 * auto-properties and no logic, so unset Guid and DateTime members keep Guid.Empty and
 * DateTime.MinValue.
 */
using Qframework.Common;
using System;
using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers.Hash
{
    [Serializable]
    public class ActuationBasicInfoHash
    {
        public Guid ActuationCreatedBy{ get; set; }

        public DateTime ActuationDateCreated { get; set; }

        public string ActuationDescription { get; set; }

        public string ActuationName { get; set; }

        public Guid ActuationNodeId { get; set; }

        public long ActuationRelativeId { get; set; }

        public Guid ActuationTemplateId { get; set; }

        public string ActuationTemplateName { get; set; }

        public string DossierDescription { get; set; }

        public Guid DossierId { get; set; }

        public string DossierName { get; set; }

        public long DossierRelativeId { get; set; }

        public DateTime DossierStartDate { get; set; }

        public Guid DossierStarterUser { get; set; }

        public Guid ProcedureId { get; set; }
    }

    
}
