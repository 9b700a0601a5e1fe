/*
 * Wraps an ActuationMessage and republishes its identifier, name, dossier, template and relative
 * id as read-only properties, which satisfy the actuation, dossier and procedure interfaces. The
 * class also exposes static template identifiers.
 */
using Qframework.BackEnd.Messages;
using System;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    [Serializable()]
    public class NewActuationMessage : BaseRequestWithSession, IActuationMessage, IDossierMessage, INewDossierItemMessage, IProcedureBaseMessage
    {
        private ActuationMessage _Actuation;

        /// <summary>
        /// The parameterless constructor leaves Actuation null. Every derived getter below
        /// dereferences Actuation, so reading any of them before assigning it throws
        /// NullReferenceException.
        /// </summary>
        public NewActuationMessage()
        {
        }

        public NewActuationMessage(ActuationMessage actuation)
        {
            _Actuation = actuation;
        }

        public ActuationMessage Actuation
        {
            get { return this._Actuation; }
            set { this._Actuation = value; }
        }

        /// <summary>
        /// These pass-through getters have no setters, so they always reflect the current
        /// Actuation. XmlSerializer does not emit them; only Actuation and base members round-trip.
        /// </summary>
        public Guid ActuationId
        {
            get { return this.Actuation.ActuationId; }
        }

        public String Name
        {
            get { return this.Actuation.ActuationName; }
        }

        public Guid DossierId
        {
            get { return this.Actuation.DossierId; }
        }

        public Guid TemplateId
        {
            get { return this.Actuation.TemplateId; }
        }

        public Int64 RelativeId
        {
            get { return this.Actuation.ActuationRelativeId; }
        }
        public static Guid DossierCoverEditionActuationTemplateId
        {
            get { return new Guid("5f4f9146b988cf1b90054ba1"); }
        }
        public static Guid DossierCoverEditionActuationTemplateVersionId
        {
            get { return new Guid("5f4f92eee8b6e837dddc73f8"); }
        }

        public static Guid ExternalActuationTemplateId
        {
            get { return new Guid("5e34ceccbb6d3b25803668e9"); }
        }
        public static Guid ExternalActuationTemplateVersionId
        {
            get { return new Guid("5f37081239bedb06e0b08067"); }
        }

        public static Guid DossierMigrationActuationTemplateId
        {
            get { return new Guid("5f3bf2ea39bedb089d0e21dc"); }
        }
        public static Guid DossierMigrationActuationTemplateVersionId
        {
            get { return new Guid("5f45c8aef7cc5c426dde815d"); }
        }
    }
}
