using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Welsato;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Fennorix.BackEnd.BusinessActions.Welsato
{
    /// <summary>
    /// The Welsato store of the request's tenant: procedures, actuation templates, their versions
    /// and the procedure data, and the new dossiers and actuations of their versions. Its gateway
    /// makes it with no action id, so the user and the tenant come from the request's session.
    /// </summary>
    public class WelsatoAction : BaseActionWithSession
    {
        public List<ActuationTemplateMessage> GetActuationTemplates(VoidRequest req)
        {
            return Read(req, (adapter, context) => adapter.GetActuationTemplates(false, context));
        }

        public List<ActuationTemplateMessage> GetActuationTemplatesWithVersions(VoidRequest req)
        {
            return Read(req, (adapter, context) => adapter.GetActuationTemplates(true, context));
        }

        public List<ProcedureDataMessage> GetProcedureData(VoidRequest req)
        {
            return Read(req, (adapter, context) => adapter.GetProcedureData(context));
        }

        public List<SimpleProcedureMessage> GetProcedures(VoidRequest req)
        {
            return Read(req, (adapter, context) => adapter.GetProcedures(false, context).ConvertAll(p => (SimpleProcedureMessage)p));
        }

        public List<ProcedureMessage> GetProceduresWithVersions(VoidRequest req)
        {
            return Read(req, (adapter, context) => adapter.GetProcedures(true, context));
        }

        public List<ProcedureSubClassMessage> GetProcedureSubClasses(SimpleProcedureMessage req)
        {
            return Read(req, (adapter, context) => adapter.GetProcedureSubClasses(req.Id, context));
        }

        /// <summary>
        /// The dossier of the procedure version as it is edited: its procedure, version, starting
        /// node and the data of its layout, with no values.
        /// </summary>
        public DossierMessage GetDossierEditByProcedureVersion(GenericItemRequest<Guid> req)
        {
            return Read(req, (adapter, context) => ToDossier(adapter.GetProcedureVersion(Guid.Empty, req.Item, context)
                ?? throw new ObjectNotFoundException("ProcedureVersion " + req.Item), adapter, context));
        }

        /// <summary>
        /// A new dossier of the procedure in the version asked for (its default version when none
        /// is) and in the sub-class asked for, if any; both must be the procedure's.
        /// </summary>
        public DossierMessage GetNewDossier(NewDossierRequest req)
        {
            return Read(req, (adapter, context) =>
            {
                ProcedureVersionMessage version = adapter.GetProcedureVersion(req.ProcedureTemplateId, req.ProcedureVersionId, context);
                if (version == null || version.Procedure.Id != req.ProcedureTemplateId)
                    throw new ObjectNotFoundException("ProcedureVersion " + req.ProcedureVersionId);
                ProcedureSubClassMessage subClass = req.ProcedureTemplateSubClassId == Guid.Empty ? new ProcedureSubClassMessage()
                    : adapter.GetProcedureSubClasses(req.ProcedureTemplateId, context).Find(s => s.Id == req.ProcedureTemplateSubClassId)
                    ?? throw new ObjectNotFoundException("ProcedureSubClass " + req.ProcedureTemplateSubClassId);

                DossierMessage dossier = ToDossier(version, adapter, context);
                dossier.DossierId = Guid.NewGuid();
                dossier.ProcedureSubClassId = subClass.Id;
                dossier.ProcedureSubClassName = subClass.Name;
                dossier.ProcedureSubClassDescription = subClass.Description;
                dossier.DossierStarterUser = UserId;
                dossier.DossierStartDate = TimestampFactory.Instance.UTCNow;
                return dossier;
            });
        }

        /// <summary>
        /// A new actuation of the actuation template version, with the data of its layout.
        /// </summary>
        public ActuationMessage GetNewActuationByTemplateVersion(GenericItemRequest<Guid> req)
        {
            return Read(req, (adapter, context) =>
            {
                ActuationMessage actuation = adapter.GetActuationTemplateVersion(req.Item, context)
                    ?? throw new ObjectNotFoundException("ActuationTemplateVersion " + req.Item);
                adapter.FillLayout(req.Item, actuation, context);
                actuation.ActuationId = Guid.NewGuid();
                actuation.ActuationCreatedBy = UserId;
                actuation.ActuationDateCreated = TimestampFactory.Instance.UTCNow;
                return actuation;
            });
        }

        private static DossierMessage ToDossier(ProcedureVersionMessage version, WelsatoDataAdapter adapter, DataAccessContext context)
        {
            var dossier = new DossierMessage
            {
                ProcedureId = version.Procedure.Id,
                ProcedureName = version.Procedure.Name,
                ProcedureDescription = version.Procedure.Description,
                ProcedureVersionId = version.Id,
                ProcedureVersionName = version.Name,
                DossierCurrentNodeId = version.DefaultNodeId,
                DossierParents = new List<Guid>()
            };
            adapter.FillLayout(version.Id, dossier, context);
            return dossier;
        }

        /// <summary>
        /// Runs the read on the store of the tenant of the request's session, which the pipeline
        /// has checked.
        /// </summary>
        private T Read<T>(BaseRequestWithSession req, Func<WelsatoDataAdapter, DataAccessContext, T> read)
        {
            var session = new SessionInfo { Id = req.SessionId };
            using (var context = new DataAccessContext())
            {
                DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty).Fill(session, context);
                UserId = session.UserId;
                TenantId = session.TenantId;
                return read(DataAdapterFactory.Instance.GetWelsatoDataAdapter(TenantId), context);
            }
        }
    }
}
