/*
 * A serializable snapshot of one dossier and the procedure and sub-class it belongs to, held as
 * flat public properties with no logic or validation. Every member is a plain auto-property, so
 * the whole state is whatever the caller assigns.
 */
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.Common;
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers.Hash
{
    [Serializable]
    public class DossierBasicInfoHash
    {
        public long DossierAccessCode { get; set; }
        public string DossierCitizenEmail { get; set; }
        public string DossierCitizenId { get; set; }
        public string DossierCitizenPhoneNumber { get; set; }
        public long DossierCorrelativeId { get; set; }
        public string DossierDescription { get; set; }
        public long DossierGlobalRelativeId { get; set; }
        /// <summary>
        /// Unset Guid members here, such as DossierId or ProcedureId, read as Guid.Empty rather
        /// than null, so "absent" and "empty" cannot be told apart.
        /// </summary>
        public Guid DossierId { get; set; }
        public bool DossierIsUrgent { get; set; }
        public string DossierName { get; set; }
        public long DossierRelativeId { get; set; }
        public bool DossierSendsEmail { get; set; }
        public bool DossierSendsNotifications { get; set; }
        public bool DossierSendsSms { get; set; }
        /// <summary>
        /// If never assigned, this holds DateTime.MinValue, not a null value.
        /// </summary>
        public DateTime DossierStartDate { get; set; }
        public Guid DossierStarterUser { get; set; }
        public Guid ProcedureId { get; set; }
        public string ProcedureName { get; set; }
        public Guid ProcedureSubClassId { get; set; }
        public string ProcedureSubClassName { get; set; }
        public Guid FennorixFlowId { get; set; }
        public string DossierCustomId { get; set; }
    }
}
