using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    /// <summary>
    /// The SAM operations of the system admin site's statistics and of a tenant's own settings of a sender.
    /// </summary>
    public class SAMStatisticsAndSenderSettingsTests
    {
        /// <summary>
        /// Fixed tenant id that the license usage history is filtered by. The test expects this
        /// tenant to show at least one enabled user today.
        /// </summary>
        private static readonly Guid DefaultTenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        [Fact]
        public void TheTenantsOwnSettingsOfASenderAreStoredAndReadBackAndABlankPasswordKeepsTheStoredOne()
        {
            var config = BackendApi.Config("FennorixSAMWeb", "SAM");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            // The returned Guid is used as the new sender's id. The service name gets a fresh Guid
            // so a rerun does not reuse a name from an earlier run.
            var senderId = connector.Post<Guid>("UpdateNotificationSender", new { Id = Guid.Empty, ServiceName = "Mail" + Guid.NewGuid().ToString("N"), Type = "GenericSmtp", Enabled = true,
                CustomConfig = "{\"Host\":\"127.0.0.1\",\"Port\":2525}" });

            // This read happens before any tenant setting is stored, so its Configuration is
            // expected to be JSON null.
            var before = connector.Get<JObject>("GetCustomSenderConfiguration", new { notificationSenderId = senderId });
            connector.Post("UpdateCustomSenderConfiguration", new { SenderId = senderId, Enabled = true, Configuration = new { Host = "mail.tenant", Port = 2526, UserName = "tenant", Password = "secret" } });
            // The second update changes the port to 2527 and sends an empty Password. The
            // assertions expect the new port and the earlier password "secret".
            connector.Post("UpdateCustomSenderConfiguration", new { SenderId = senderId, Enabled = true, Configuration = new { Host = "mail.tenant", Port = 2527, UserName = "tenant", Password = "" } });
            var stored = connector.Get<JObject>("GetCustomSenderConfiguration", new { notificationSenderId = senderId });
            // The restricted read is expected to return Host but a null Password.
            var restricted = connector.Get<JObject>("GetCustomSenderConfigurationWithRestrictedInformation", new { notificationSenderId = senderId });
            // Logout comes before the assertions so that a failed assertion does not leave the
            // session open.
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Equal(JTokenType.Null, before["Configuration"].Type);
            Assert.True((bool)stored["Enabled"]);
            Assert.Equal(2527, (int)stored["Configuration"]["Port"]);
            Assert.Equal("secret", (string)stored["Configuration"]["Password"]);
            Assert.Equal("mail.tenant", (string)restricted["Configuration"]["Host"]);
            Assert.Null((string)restricted["Configuration"]["Password"]);
        }

        [Fact]
        public void TheStatisticsOfATenantAreItsOwnAndAnUnknownTenantHasNone()
        {
            var config = BackendApi.Config("FennorixSAMWeb", "SAM");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            // Expected to hold a row whose Date is today's UTC date with EnabledUsers of at least
            // 1.
            var enabledUsers = connector.Get<JArray>("GetLicenseUsageHistorySumUpByTenant", new { filterByTenantId = DefaultTenantId });
            var flows = connector.Get<JArray>("GetStartedFlowsHistory");
            // A fresh random Guid matches no tenant. These per-tenant reads must come back empty,
            // not with other tenants' data.
            var otherFlows = connector.Get<JArray>("GetStartedFlowsHistoryByTenant", new { filterByTenantId = Guid.NewGuid() });
            var otherTasks = connector.Get<JArray>("GetRespondedTasksHistoryByTenant", new { filterByTenantId = Guid.NewGuid() });
            var otherPoints = connector.Get<JArray>("GetTotalPointsUsageByTenant", new { filterByTenantId = Guid.NewGuid(), aggregation = "Day", isCummulative = true });
            var points = connector.Get<JArray>("GetTemplatePointsUsage", new { aggregation = "Month", isCummulative = false });
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            // The comparison uses UtcNow.Date, so the row's Date must be midnight of the current
            // UTC day.
            Assert.Contains(enabledUsers, day => (DateTime)day["Date"] == DateTime.UtcNow.Date && (int)day["EnabledUsers"] >= 1);
            Assert.NotNull(flows);
            Assert.NotNull(points);
            Assert.Empty(otherFlows);
            Assert.Empty(otherTasks);
            Assert.Empty(otherPoints);
        }
    }
}
