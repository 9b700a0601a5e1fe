using System;
using System.Reflection;
using System.Xml;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// Starts the back-end host service in this process, as its console start does, against the
    /// database that db/postgresql/create.sh makes.
    /// </summary>
    public sealed class RunningHost : IDisposable
    {
        /// <summary>
        /// The test classes that share the one host of the process.
        /// </summary>
        public const string Collection = "Host";

        /// <summary>
        /// One host service per fixture; every class in the "Host" collection shares it.
        /// </summary>
        private readonly HostService service = new HostService();

        public RunningHost()
        {
            // OnStart and OnStop are not public, so they are reached by reflection; OnStart gets
            // an empty argument array as a console start would.
            Run("OnStart", new object[] { new string[0] });
            var node = new XmlDocument();
            node.LoadXml("<Service connectionMethod='Remoting' protocol='tcp' server='127.0.0.1' port='17777' namespace='Fennorix.Backend.BusinessActionsGateway' />");
            Dispatcher = new ActionDispatcherFactory().GetDispatcher(node.DocumentElement);
        }

        public IActionDispatcher Dispatcher { get; private set; }

        private void Run(string handler, object[] arguments)
        {
            // A wrong handler name makes GetMethod return null, and an exception thrown by the
            // handler reaches the caller wrapped in a TargetInvocationException.
            typeof(HostService).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
        }

        public void Dispose()
        {
            // OnStop takes no parameters, hence null.
            Run("OnStop", null);
        }
    }

    [Collection(RunningHost.Collection)]
    public class HostSessionTests
    {
        private static readonly Guid AdministratorId = new Guid("8f1c2d3e-0000-4000-8000-000000000002");
        private readonly IActionDispatcher dispatcher;

        public HostSessionTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        /// <summary>
        /// Defaults to the seed administrator on the tool "BPA"; tests override only what they
        /// check.
        /// </summary>
        private SessionResponse LogOn(string password, string tool = "BPA", string userName = "administrator")
        {
            return dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials(userName, password, null),
                ToolName = tool,
                CultureName = "en-US",
                UICultureName = "en-US"
            });
        }

        [Fact]
        public void AdministratorOpensReadsAndClosesASession()
        {
            SessionResponse session = LogOn("Fennorix.2026");
            Assert.Equal(AdministratorId, session.UserId);
            Assert.Equal("Administrator", session.UserName);
            Assert.Contains("AccessTool", session.SecurityDescriptor);

            SessionResponse info = dispatcher.ExecuteSync<SessionResponse>("GetSessionInfo", session.SessionId);
            Assert.Equal(session.SessionId, info.SessionId);
            Assert.Equal(AdministratorId, info.UserId);

            // CloseSession returns nothing, so the reply type is void.
            dispatcher.ExecuteSync("CloseSession", new CloseSessionRequest { SessionId = session.SessionId, ToolName = "BPA" }, typeof(void));
            // Once closed, the session is expired rather than unknown.
            Assert.Throws<SessionExpiredException>(() => dispatcher.ExecuteSync<SessionResponse>("GetSessionInfo", session.SessionId));
        }

        [Fact]
        public void WrongPasswordAndUnknownToolAreRefused()
        {
            FunctionalException wrongPassword = Assert.Throws<FunctionalException>(() => LogOn("wrong"));
            Assert.StartsWith("You must supply valid credentials", wrongPassword.Message);

            FunctionalException noTool = Assert.Throws<FunctionalException>(() => LogOn("Fennorix.2026", "NoSuchTool"));
            Assert.EndsWith("NoSuchTool", noTool.Message);
        }

        [Fact]
        public void AUserNamedByThePlatformsOwnProviderLogsOnAndAnotherProviderNameIsNotHis()
        {
            // A login prefixed with the platform's own provider name resolves to the same user;
            // any other prefix names a different user and is refused.
            Assert.Equal(AdministratorId, LogOn("Fennorix.2026", userName: "FENNORIX\\administrator").UserId);

            Assert.Throws<FunctionalException>(() => LogOn("Fennorix.2026", userName: "OTHER\\administrator"));
        }
    }
}
