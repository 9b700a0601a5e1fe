/*
 * Wraps session handling by forwarding to a SessionAction built per call from the inherited
 * ActionId and returning its results unchanged.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Security
{
    using System;
    using Qframework.BackEnd.Messages.Security;
    using Fennorix.BackEnd.BusinessActions.Security;
    using Fennorix.BusinessLayer.Messages.Security;

    public class SessionActionGateway : BaseGateway
    {
        private SessionAction SessionAction => new SessionAction(ActionId);

        public SessionResponse GetNewSession(SessionRequest req)
        {
            return SessionAction.GetNewSession(req);
        }

        /// <summary>
        /// Returns void, so closing gives the caller no result; any exception from SessionAction
        /// propagates.
        /// </summary>
        public void CloseSession(CloseSessionRequest req)
        {
            SessionAction.CloseSession(req);
        }

        /// <summary>
        /// Takes a raw Guid rather than a request object and forwards it as is.
        /// </summary>
        public SessionResponse GetSessionInfo(Guid sessionId)
        {
            return SessionAction.GetSessionInfo(sessionId);
        }

        public Guid ValidateUser(ValidateUserRequest req)
        {
            return SessionAction.ValidateUser(req);
        }
    }
}
