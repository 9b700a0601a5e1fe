using System;
using System.Collections.Specialized;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages.Security;
using Qframework.Common;
using Qframework.Common.Exceptions;

namespace Fennorix.BackEnd.BusinessActions.Security
{
    /// <summary>
    /// An operation that the pipeline runs carries only its session's id in its pipeline variables;
    /// the actions read the user and the tenant there too. Load adds them from the session, and
    /// refuses a session that is unknown or whose lease has run out.
    /// </summary>
    public static class SessionParameters
    {
        public static void Load(Guid actionId)
        {
            NameValueCollection parameters = BusinessActionPipelineVariables.GetItem(actionId);
            if (parameters == null || !string.IsNullOrEmpty(parameters["UserId"]) || string.IsNullOrEmpty(parameters["SessionId"]))
                return;
            SessionResponse session = new SessionAction(actionId).GetSessionInfo(new Guid(parameters["SessionId"]));
            if (session.SessionExpiresOn < TimestampFactory.Instance.UTCNow)
                throw new SessionExpiredException(Qframework.Common.Properties.Resources.SessionExpired);
            parameters["UserId"] = session.UserId.ToString();
            parameters["TenantId"] = session.TenantId.ToString();
        }
    }
}
