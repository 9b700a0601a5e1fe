using System;
using System.Xml;
using Fennorix.BusinessLayer.Security;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Pipeline;
using Qframework.BackEnd.Pipeline.Interfaces;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// The pipeline stage before an operation that needs a session: resolves the session the
    /// request carries into the user and tenant the actions read from their pipeline variables.
    /// </summary>
    public class SessionValidationHandler : IPipeline, IPipelineBeforeHandler
    {
        public void Initialize(XmlNode generalConfigInfo)
        {
        }

        public bool ExecuteBefore(object request, string actionName, Guid actionId, PipelineStageType stageType)
        {
            var variables = BusinessActionPipelineVariables.GetItem(actionId);
            Guid sessionId;
            // A session id that does not parse is treated as an expired session.
            if (!Guid.TryParse(variables["SessionId"], out sessionId))
                throw new SessionExpiredException(Qframework.Common.Properties.Resources.SessionExpired);

            var session = new SessionInfo { Id = sessionId };
            using (var context = new DataAccessContext())
            {
                // The tenant is not known yet, so the adapter is taken with an empty tenant id.
                DataAdapterFactory.Instance.GetSessionDataAdapter(Guid.Empty).Fill(session, context);
            }
            // Refused when no session was found or its lease has run out, e.g. created 10:00 UTC
            // with 30 minutes is refused after 10:30 UTC.
            if (session.UserId == Guid.Empty || session.TimeCreated.AddMinutes(session.LeaseDuration) < DateTime.UtcNow)
                throw new SessionExpiredException(Qframework.Common.Properties.Resources.SessionExpired);

            // Later actions read the user and tenant from these variables.
            variables["UserId"] = session.UserId.ToString();
            variables["TenantId"] = session.TenantId.ToString();
            return true;
        }
    }
}
