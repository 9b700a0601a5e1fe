using System;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class FlowTests
    {
        [Fact]
        public void AFlowStartIsRefusedWhereTheTenantHoldsNoLicence()
        {
            var config = BackendApi.Config("FennorixWebSite", "WebSite");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            // The tenant holds no licence, so StartFlow is refused whatever the template id. The
            // refusal names ActiveFlows.
            var refused = Assert.Throws<NotAuthorizedException>(() => connector.Post<JObject>("StartFlow", new { TemplateId = Guid.NewGuid() }));
            // Logout comes before the message check, so a failed check still leaves no session
            // open.
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Contains("ActiveFlows", refused.Message);
        }

        [Fact]
        public void TheStartFormOfATemplateIsLookedUpWithoutAVersion()
        {
            var config = BackendApi.Config("FennorixWebSite", "WebSite");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            var templateId = Guid.NewGuid();

            // With a null version, the lookup goes by template alone. A template that does not
            // exist is reported as "Package <id>".
            var missing = Assert.Throws<ObjectNotFoundException>(() => connector.Get<JObject>("GetStartFlowCustomForm", new { templateId, versionId = (Guid?)null }));
            Assert.Equal("Package " + templateId, missing.Message);
        }
    }
}
