using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BackEnd.Engine;
using Fennorix.BusinessLayer.Messages.Organization;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.BackEnd.BusinessActions;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The directory synchronization imports tools/ldap's directory, which tools/ldap/slapd.sh
    /// serves with Debian's slapd and registers as the default tenant's security provider; the
    /// security provider test logs on to it.
    /// </summary>
    [Collection("Host")]
    public class DirectorySynchronizationTests
    {
        private readonly IActionDispatcher dispatcher;

        public DirectorySynchronizationTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        [Fact]
        public void TheDirectorysUsersWhoseLoginStartsAsConfiguredAreImported()
        {
            // The script sits four directories above the test binaries, under tools/ldap, and must
            // start the directory before anything below reads it.
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../tools/ldap/slapd.sh");
            // The path is quoted so that a space in it stays one argument to bash.
            using (Process slapd = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\"") { UseShellExecute = false }))
            {
                slapd.WaitForExit();
                // A non-zero exit means the directory did not come up, and everything after it
                // would fail for that reason alone.
                Assert.Equal(0, slapd.ExitCode);
            }
            try
            {
                // Only logins that start with "FIN." are imported, so fin.alice is and sup.carla
                // is not; the match ignores case, as "fin.alice" shows. Listening stops at once,
                // so the assertions below rely on the import having finished by then.
                DirectorySynchronizer.StartListening(17790, new List<string> { "FIN." }, false, true, true);
                DirectorySynchronizer.StopListening();

                // The security provider test logs a user on to the directory.
                Guid actionId = Guid.NewGuid();
                // The security provider action reads its pipeline variables under this id, so they
                // are added before it runs and released after.
                BusinessActionPipelineVariables.AddNew(actionId);
                var providers = new SecurityProviderAction(actionId);
                // The Fqdn carries host, port and base DN together, and must point at the
                // directory the script serves.
                var logOn = new SecurityProviderTestRequest { ServiceType = DirectoryServicesType.Ldap, Fqdn = "127.0.0.1:3890/dc=fennorix,dc=local", UserName = "fin.alice" };
                logOn.Password = Encoding.UTF8.GetBytes("alice");
                providers.TestSecurityProvider(logOn);
                logOn.Password = Encoding.UTF8.GetBytes("wrong");
                // A wrong password on a known user is a functional refusal, not a technical
                // failure.
                Assert.Throws<FunctionalException>(() => providers.TestSecurityProvider(logOn));
                BusinessActionPipelineVariables.Release(actionId);
            }
            finally
            {
                // Runs even when an assertion above fails, so the next run's script does not find
                // a slapd still holding the port.
                Process.Start("bash", "-c \"kill $(cat /tmp/fennorix-ldap/slapd.pid)\"").WaitForExit();
            }

            // The imported users are read from the back-end after slapd is stopped, so they come
            // from the import and not from the directory.
            Guid session = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "FennorixGARVAVIK"
            }).SessionId;
            UserRequestResponse alice = dispatcher.ExecuteSync<UserRequestResponse>("GetUserByLogon", new UserByLogonRequest { LoginName = "fin.alice", SessionId = session });
            Assert.Equal("Alice Ledger", alice.Name);
            Assert.Equal("Finance", dispatcher.ExecuteSync<OrganizationNodeRequestResponse>("GetOrganizationNode",
                new OrganizationNodeRequestResponse(alice.NodeId) { SessionId = session }).Name);
            // The group keeps only the members that were imported.
            Assert.Equal(new[] { "Approvers" }, alice.Memberships.SecurityMember.Select(group => group.Name));
            Guid approvers = new Guid(alice.Memberships.SecurityMember[0].MemberId);
            Assert.Equal(new[] { "fin.alice" }, dispatcher.ExecuteSync<List<SimpleUserMessage>>("GetUsersInGroup",
                new GroupUsersRequest { GroupId = approvers, SessionId = session }).Select(user => user.LoginName));
            // A login the prefix filtered out is not found at all, and the lookup throws.
            Assert.Throws<TechnicalException>(() => dispatcher.ExecuteSync<UserRequestResponse>("GetUserByLogon", new UserByLogonRequest { LoginName = "sup.carla", SessionId = session }));
        }

        [Fact]
        public void TheServiceListensBesideTheSmtpSendersListener()
        {
            // Both services run on one host, so their two configured ports must differ.
            Assert.NotEqual(AppSetting("074_part/App.config", "SenderListenerPort"), AppSetting("055_DirectorySynchronization/App.config", "Port"));
        }

        /// <summary>
        /// Single throws when the key is missing or appears twice, so a config change that breaks
        /// either setting fails here.
        /// </summary>
        private static string AppSetting(string file, string key)
        {
            return XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../..", file))
                .Descendants("add").Single(setting => (string)setting.Attribute("key") == key).Attribute("value").Value;
        }
    }
}
