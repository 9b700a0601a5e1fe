using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Forms;
using Fennorix.Client.SecurityServices;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Qframework.Common.Session;
using Xunit;

namespace Fennorix.Bpa.Tests
{
    /// <summary>
    /// Starts the back-end host service in this process, as its console start does, against the
    /// database that db/postgresql/create.sh makes.
    /// </summary>
    public sealed class RunningHost : IDisposable
    {
        private readonly HostService service = new HostService();

        public RunningHost()
        {
            // OnStart is non-public on the service, so it is reached through reflection and given
            // an empty argument array, as a start with no command-line arguments.
            Run("OnStart", new object[] { new string[0] });
        }

        /// <summary>
        /// GetMethod returns null for a name it cannot find, so a renamed handler fails here with a
        /// NullReferenceException rather than an exception naming the handler.
        /// </summary>
        private void Run(string handler, object[] arguments)
        {
            typeof(HostService).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(service, arguments);
        }

        public void Dispose()
        {
            // OnStop takes no parameters, so no argument array is passed.
            Run("OnStop", null);
        }
    }

    /// <summary>
    /// ToolSession.Session is shared by every test, so these tests must not run alongside others
    /// that log on.
    /// </summary>
    [Collection("Host")]
    public class SessionActionsTests
    {
        private static ServerInfo Server(string password)
        {
            return new ServerInfo
            {
                ServerName = ConfigurationManager.AppSettings["backEndServer"],
                Port = ConfigurationManager.AppSettings["backEndPort"],
                UserName = "administrator",
                Password = password
            };
        }

        [Fact]
        public void AdministratorLogsOnToBpaAndLogOffClosesTheSession()
        {
            SessionResponse session = SessionActions.LogOn("BPA", Server("Fennorix.2026"));
            Assert.Same(session, ToolSession.Session);
            // The host gives the stored user name, capitalised, not the name typed at log-on.
            Assert.Equal("Administrator", session.UserName);
            Assert.Contains("AccessTool", session.SecurityDescriptor);
            // The dispatcher is kept before logging off so that the check after LogOffUser still
            // has one to call the host with.
            IActionDispatcher dispatcher = ToolSession.Dispatcher;
            Assert.Equal(session.SessionId, dispatcher.ExecuteSync<SessionResponse>("GetSessionInfo", session.SessionId).SessionId);

            SessionActions.LogOffUser();
            Assert.Null(ToolSession.Session);
            // After log-off the same session id must be refused by the host itself, not only
            // cleared on the client.
            Assert.Throws<SessionExpiredException>(() => dispatcher.ExecuteSync<SessionResponse>("GetSessionInfo", session.SessionId));
        }

        [Fact]
        public void WrongPasswordIsRefusedWithTheHostsMessageAndOpensNoSession()
        {
            FunctionalException refused = Assert.Throws<FunctionalException>(() => SessionActions.LogOn("BPA", Server("wrong")));
            Assert.StartsWith("You must supply valid credentials", refused.Message);
            Assert.Null(ToolSession.Session);
        }

        [Fact]
        public void LogOnDialogKeepsItselfOpenOnAWrongPasswordAndReportsTheHostsMessage()
        {
            using (var dialog = new LogOnDialog("BPA"))
            {
                dialog.Controls["serverNameCombo"].Text = ConfigurationManager.AppSettings["backEndServer"];
                dialog.Controls["portField"].Text = ConfigurationManager.AppSettings["backEndPort"];
                dialog.Controls["usernameField"].Text = "administrator";
                dialog.Controls["passwordField"].Text = "wrong";

                Assert.StartsWith("You must supply valid credentials", dialog.LogOn());
                // DialogResult.None keeps the dialog open, so the user can correct the password
                // without reopening it.
                Assert.Equal(DialogResult.None, dialog.DialogResult);
                Assert.Null(ToolSession.Session);
            }
        }
    }
}
