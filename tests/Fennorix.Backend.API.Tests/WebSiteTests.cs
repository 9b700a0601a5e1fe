using System;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.Exceptions;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class WebSiteTests
    {
        /// <summary>
        /// Id of the root package whose KPIs the administrator is allowed to list.
        /// </summary>
        private static readonly Guid RootPackageId = new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940");

        [Fact]
        public void AdministratorListsTheRootPackagesKpisAndCallsWithoutASessionOrOnAPackageWithoutHisOperationsAreRefused()
        {
            var config = BackendApi.Config("FennorixWebSite", "WebSite");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var request = new { PackageId = RootPackageId };

            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            var kpis = connector.Put<JArray>("GetTemplateKpis", request);
            // A random package id carries no operations for the administrator, so the same call is
            // refused.
            Assert.Throws<NotAuthorizedException>(() => connector.Put<JArray>("GetTemplateKpis", new { PackageId = Guid.NewGuid() }));
            // The call is also refused without session and tenant providers, even for a package
            // the administrator can read.
            var refused = Assert.Throws<NotAuthorizedException>(() => new Connector(config, null, null).Put<JArray>("GetTemplateKpis", request));
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.NotNull(kpis);
            Assert.NotNull(refused.Message);
        }
    }
}
