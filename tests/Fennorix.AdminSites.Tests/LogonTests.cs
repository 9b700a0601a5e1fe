using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// Each admin site logs its users on through the Backend API with 060's login controller and
    /// 056's session manager.
    /// </summary>
    public class LogonTests
    {
        /// <summary>
        /// The theory data are site keys, not URLs. Reading a Sites URL starts that site, which
        /// would otherwise happen while the data are enumerated.
        /// </summary>
        public static IEnumerable<object[]> SiteUrls()
        {
            yield return new object[] { "organization" };
            yield return new object[] { "system" };
        }

        [Theory]
        [MemberData(nameof(SiteUrls))]
        public void AdministratorLogsOnAndSeesTheHomePage(string site)
        {
            var url = Url(site);
            using (var browser = Sites.Browser())
            {
                var logon = Post(browser, url + "Home/Login", "administrator", "Fennorix.2026");
                // Sites.Browser does not follow redirects, so a successful logon shows as the 302
                // itself.
                Assert.Equal(HttpStatusCode.Redirect, logon.StatusCode);
                Assert.EndsWith("/Home/Index", logon.Headers.Location.OriginalString);

                var home = browser.GetAsync(url + "Home/Index").Result;
                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("id=\"home\"", home.Content.ReadAsStringAsync().Result);
            }
        }

        [Theory]
        [MemberData(nameof(SiteUrls))]
        public void AWrongPasswordGetsTheLoginPageBackWithoutATicket(string site)
        {
            var url = Url(site);
            using (var browser = Sites.Browser())
            {
                var logon = Post(browser, url + "Home/Login", "administrator", "wrong");
                // A failed logon answers 200 with the login page rather than a redirect.
                Assert.Equal(HttpStatusCode.OK, logon.StatusCode);
                Assert.Contains("id=\"login\"", logon.Content.ReadAsStringAsync().Result);

                // No ticket cookie was set, so the home page sends the browser back to the login
                // page.
                var home = browser.GetAsync(url + "Home/Index").Result;
                Assert.Equal(HttpStatusCode.Redirect, home.StatusCode);
                Assert.Contains("/Home/Login", home.Headers.Location.OriginalString);
            }
        }

        private static string Url(string site)
        {
            // Any value other than "organization" maps to the system admin site.
            return site == "organization" ? Sites.OrganizationUrl : Sites.SystemAdminUrl;
        }

        private static HttpResponseMessage Post(HttpClient browser, string url, string userName, string password)
        {
            return browser.PostAsync(url, new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", userName }, { "Password", password } })).Result;
        }
    }
}
