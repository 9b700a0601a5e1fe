using System;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class SessionTests
    {
        [Fact]
        public void AdministratorLogsOnThroughTheConnectorAndACallWithoutTheSessionIsRefused()
        {
            var config = BackendApi.Config("FennorixGARVAVIK", "GARVAVIK");
            var sessions = new SessionManager();

            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            var info = connector.Get<SessionResponse>("GetSessionInfo", new { sessionId = session.SessionId });
            // This connector has no session or tenant provider, so the server must refuse the
            // call.
            var anonymous = new Connector(config, null, null);
            Assert.Throws<NotAuthorizedException>(() => anonymous.Get<SessionResponse>("GetSessionInfo", new { sessionId = session.SessionId }));
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Equal("Administrator", info.UserName);
            Assert.Equal(session.UserId, info.UserId);
            Assert.Contains("Read", info.SecurityDescriptor);
            // After logout the same session id is refused as well.
            Assert.Throws<NotAuthorizedException>(() => connector.Get<SessionResponse>("GetSessionInfo", new { sessionId = session.SessionId }));
        }

        [Fact]
        public void RefusesAWrongPasswordAsAFunctionalError()
        {
            var config = BackendApi.Config("FennorixGARVAVIK", "GARVAVIK");

            // Wait() wraps the failure of the login task in an AggregateException. The functional
            // error is its InnerException.
            var wrong = Assert.Throws<AggregateException>(() => new SessionManager().LoginAsync(config, "administrator", "wrong", null, null, null, null, false).Wait());
            Assert.IsType<FunctionalException>(wrong.InnerException);
        }
    }
}
