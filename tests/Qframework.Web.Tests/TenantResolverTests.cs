using System;
using System.IO;
using System.Web;
using Fennorix.Mvc.Multitenancy;
using Fennorix.Mvc.SessionManagement;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Xunit;

namespace Qframework.Web.Tests
{
    public class TenantResolverTests
    {
        private class TestSession : FennorixSessionBase
        {
            public TestSession(SessionResponse session) : base(session)
            {
            }
        }

        private class TestSessionManager : FennorixSessionBaseManager<TestSession>
        {
            private readonly string apiUrl;

            public TestSessionManager(string apiUrl)
            {
                this.apiUrl = apiUrl;
            }

            /// <summary>
            /// This points the session manager at the local test back end.
            /// </summary>
            protected override ServerConfig ServerConfig => new ServerConfig(apiUrl, "WebSite", "WebSite");

            protected override FennorixSessionBase CreateSessionObject(SessionResponse sessionResponse)
            {
                return new TestSession(sessionResponse);
            }
        }

        private static void Request(string url, string query = "", string tenantCookie = null)
        {
            // The query goes both into the URL and into the separate query-string argument
            // HttpRequest takes.
            var request = new HttpRequest(string.Empty, url + (query.Length > 0 ? "?" + query : string.Empty), query);
            if (tenantCookie != null)
            {
                request.Cookies.Add(new HttpCookie("FennorixTenantInfo", tenantCookie));
            }

            HttpContext.Current = new HttpContext(request, new HttpResponse(new StringWriter()));
        }

        [Fact]
        public void ResolvesTheTenantFromHostThenUrlThenCookie()
        {
            var acme = Guid.NewGuid();
            using (var backEnd = new TestBackEnd())
            {
                backEnd.Reply("GetPublicSystemParameter", "\"true\"");
                // The second tenant has no UrlDomain, so no host can resolve to it.
                backEnd.Reply("GetActiveTenants", "[{\"Id\":\"" + acme + "\",\"Name\":\"Acme\",\"UrlDomain\":\"acme\"},{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"NoSite\"}]");
                WebHost.Run(typeof(TenantResolverTests), nameof(ResolveInApplication), backEnd.ApiUrl, acme);
            }
        }

        public static void ResolveInApplication(string apiUrl, Guid acme)
        {
            var fromUrl = Guid.NewGuid();
            var fromCookie = Guid.NewGuid();
            // The instance is not kept; only the act of constructing it matters here.
            new TestSessionManager(apiUrl);
            try
            {
                // The host is upper-case but still resolves to the tenant whose UrlDomain is
                // "acme".
                Request("http://ACME.sites.test/Home");
                Assert.Equal(acme, TenantResolver.GetRequestTenantId());

                // The host matches no tenant, and the query's TenantId wins over the cookie.
                Request("http://other.sites.test/Home", "TenantId=" + fromUrl, fromCookie.ToString());
                Assert.Equal(fromUrl, TenantResolver.GetRequestTenantId());

                Request("http://other.sites.test/Home", string.Empty, fromCookie.ToString());
                // The async variant must resolve the same way. .Result blocks until it does.
                Assert.Equal(fromCookie, TenantResolver.GetRequestTenantIdAsync().Result);

                // An unknown host with neither is refused rather than given the default tenant.
                Request("http://other.sites.test/Home", "TenantId=not-a-guid");
                Assert.Equal(Guid.Empty, TenantResolver.GetRequestTenantIdOrDefault());
            }
            finally
            {
                // This clears the fake request so later code on this thread does not resolve
                // against it.
                HttpContext.Current = null;
            }
        }
    }
}
