using System;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class SAMTests
    {
        [Fact]
        public void SystemAdministratorCreatesATenantAndATenantOfTheSameNameIsRefused()
        {
            var config = BackendApi.Config("FennorixSAMWeb", "SAM");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            // A unique name lets the first AddTenant succeed on every run. The same request object
            // is then posted a second time.
            var name = "Tenant" + Guid.NewGuid().ToString("N");
            var request = new { Tenant = new { Name = name }, AdminLoginName = "admin", AdminUserName = "Admin", Language = "EN" };

            var tenantId = connector.Post<Guid>("AddTenant", request);
            var tenants = connector.Get<JArray>("GetTenants");
            // Record.Exception captures the refusal so logout still runs. If the second add were
            // accepted, again would be null and the assertion on its Message would fail.
            var again = Record.Exception(() => connector.Post<Guid>("AddTenant", request));
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Contains(tenants, tenant => (Guid)tenant["Id"] == tenantId && (string)tenant["Name"] == name && (bool)tenant["IsActive"]);
            Assert.Contains("exists", again.Message);
        }

        [Fact]
        public void AMadeUpLicenceIsRefusedAndTheEmptyStoreLeavesNoLicenceToEnable()
        {
            var config = BackendApi.Config("FennorixSAMWeb", "SAM");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            // The Signature does not verify, so the licence is refused. The store stays empty, and
            // the reads that follow are expected to report zero available licences.
            var refused = Record.Exception(() => connector.Post<Guid>("AddLicense", new { License = "{\"LicenseType\":\"Enterprise\",\"Users\":1000,\"Signature\":\"AAAA\"}" }));
            var licenses = connector.Get<JObject>("GetLicenses");
            var available = connector.Get<int>("GetEnabledLicenseCount");
            var indicators = connector.Get<JObject>("GetLicenseUsageIndicators");
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Contains("licence cannot be verified", refused.Message);
            Assert.Empty((JArray)licenses["Licenses"]);
            Assert.Equal(0, available);
            Assert.Equal(0, (int)indicators["AvailableLicenses"]);
        }
    }
}
