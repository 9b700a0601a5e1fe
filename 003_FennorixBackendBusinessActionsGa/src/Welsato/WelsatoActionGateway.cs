/*
 * Forwards Welsato procedure, dossier and actuation template queries to a WelsatoAction and
 * returns its results unchanged. Unlike the other gateways shown, this class has no base class.
 * Each method gets its action through the property below, and the class keeps no state of its own,
 * so calls need no order.
 */
using System;
using System.Collections.Generic;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;
using Fennorix.BackEnd.BusinessActions.Welsato;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Welsato
{
    public class WelsatoActionGateway
    {
        /// <summary>
        /// A new WelsatoAction is created on every access, with no ActionId.
        /// </summary>
        private WelsatoAction WelsatoAction => new WelsatoAction();

        #region Getters

        public List<ActuationTemplateMessage> GetActuationTemplates(VoidRequest req)
        {
            return WelsatoAction.GetActuationTemplates(req);
        }

        public List<ActuationTemplateMessage> GetActuationTemplatesWithVersions(VoidRequest req)
        {
            return WelsatoAction.GetActuationTemplatesWithVersions(req);
        }

        public List<ProcedureDataMessage> GetProcedureData(VoidRequest req)
        {
            return WelsatoAction.GetProcedureData(req);
        }

        public List<SimpleProcedureMessage> GetProcedures(VoidRequest req)
        {
            return WelsatoAction.GetProcedures(req);
        }

        public List<ProcedureMessage> GetProceduresWithVersions(VoidRequest req)
        {
            return WelsatoAction.GetProceduresWithVersions(req);
        }

        /// <summary>
        /// Takes a SimpleProcedureMessage, the element type GetProcedures returns, as its request,
        /// so a caller can pass an item from that list straight back.
        /// </summary>
        public List<ProcedureSubClassMessage> GetProcedureSubClasses(SimpleProcedureMessage req)
        {
            return WelsatoAction.GetProcedureSubClasses(req);
        }

        /// <summary>
        /// This method and GetNewActuationByTemplateVersion both take a
        /// GenericItemRequest&lt;Guid&gt; and forward it whole; the Guid is not unwrapped here.
        /// </summary>
        public DossierMessage GetDossierEditByProcedureVersion(GenericItemRequest<Guid> req)
        {
            return WelsatoAction.GetDossierEditByProcedureVersion(req);
        }

        public DossierMessage GetNewDossier(NewDossierRequest req)
        {
            return WelsatoAction.GetNewDossier(req);
        }

        public ActuationMessage GetNewActuationByTemplateVersion(GenericItemRequest<Guid> req)
        {
            return WelsatoAction.GetNewActuationByTemplateVersion(req);
        }

        #endregion
    }
}
