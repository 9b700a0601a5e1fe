using System;
using System.Collections.Generic;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.Common.DataLayer;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;

namespace Fennorix.DataLayer.Welsato
{
    /// <summary>
    /// The Welsato store of a tenant: procedures with their versions and sub-classes, actuation
    /// templates with their versions, the procedure data and the layout of each version.
    /// </summary>
    public interface IWelsatoDataAdapter
    {
        List<ActuationTemplateMessage> GetActuationTemplates(bool withVersions, DataAccessContext context);

        List<ProcedureDataMessage> GetProcedureData(DataAccessContext context);

        List<ProcedureMessage> GetProcedures(bool withVersions, DataAccessContext context);

        List<ProcedureSubClassMessage> GetProcedureSubClasses(Guid procedureId, DataAccessContext context);

        /// <summary>
        /// The version with its procedure, or the procedure's default version when versionId is
        /// empty; null when there is none.
        /// </summary>
        ProcedureVersionMessage GetProcedureVersion(Guid procedureId, Guid versionId, DataAccessContext context);

        /// <summary>
        /// A new actuation holding the actuation template version and its template; null when
        /// there is none.
        /// </summary>
        ActuationMessage GetActuationTemplateVersion(Guid versionId, DataAccessContext context);

        /// <summary>
        /// Adds the data of the version's layout to the message, with no values: a simple data to
        /// its data, the others to the line of their line block.
        /// </summary>
        void FillLayout(Guid versionId, InteractionMessage message, DataAccessContext context);
    }
}
