using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Fennorix.BackEnd.BusinessActions.Security;
using Fennorix.BackEnd.Engine;
using Fennorix.BusinessLayer.Organization;
using Fennorix.DataLayer;
using Qframework.BackEnd.BusinessActions;
using Fennorix.BusinessLayer.Messages.Security;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// A user the directory synchronization imported from tools/ldap's directory logs on by the
    /// directory's provider, as the log-on pages name him (NETBIOS\login).
    /// </summary>
    [Collection("Host")]
    public class DirectoryLogOnTests
    {
        /// <summary>
        /// Tenant the directory users are imported into and looked up under.
        /// </summary>
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        [Fact]
        public void AnImportedUserLogsOnByHisDirectorysPassword()
        {
            // The script sits four directories above the test's output folder.
            string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../tools/ldap/slapd.sh");
            using (Process slapd = Process.Start(new ProcessStartInfo("bash", "\"" + script + "\"") { UseShellExecute = false }))
            {
                slapd.WaitForExit();
                // A nonzero exit means the directory is not up, so the test stops before any
                // pipeline state is made.
                Assert.Equal(0, slapd.ExitCode);
            }
            Guid actionId = Guid.NewGuid();
            // The action's pipeline variables must exist before the synchronizer and SessionAction
            // run, and are released in the finally.
            BusinessActionPipelineVariables.AddNew(actionId);
            try
            {
                DirectorySynchronizer.StartListening(17791, new List<string> { "FIN." }, false, true, true);
                // The user must be found right after listening stops, so the import has to be
                // complete by then.
                DirectorySynchronizer.StopListening();
                var alice = new User { LoginName = "fin.alice" };
                using (var context = new DataAccessContext())
                {
                    // FillForLogon fills the user's Id, which the successful log-on below must
                    // return.
                    Assert.True(DataAdapterFactory.Instance.GetUserDataAdapter(TenantId).FillForLogon(alice, context));
                }

                var sessions = new SessionAction(actionId);
                Assert.Equal(alice.Id, sessions.ValidateUser(new ValidateUserRequest { TenantId = TenantId, UserName = "DIRECTORY\\fin.alice", Password = "alice" }));
                Assert.Throws<FunctionalException>(() => sessions.ValidateUser(new ValidateUserRequest { TenantId = TenantId, UserName = "DIRECTORY\\fin.alice", Password = "wrong" }));
                // The same login and password under another domain prefix must be refused.
                Assert.Throws<FunctionalException>(() => sessions.ValidateUser(new ValidateUserRequest { TenantId = TenantId, UserName = "FENNORIX\\fin.alice", Password = "alice" }));
            }
            finally
            {
                BusinessActionPipelineVariables.Release(actionId);
                // Stops the directory through its pid file even when an assertion above fails.
                Process.Start("bash", "-c \"kill $(cat /tmp/fennorix-ldap/slapd.pid)\"").WaitForExit();
            }
        }
    }
}
