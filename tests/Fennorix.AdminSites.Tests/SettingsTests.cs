using System.Collections.Generic;
using System.Net.Http;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The organization admin site's settings, through the Backend API's GARVAVIK operations.
    /// </summary>
    public class SettingsTests
    {
        [Fact]
        public void TheDefaultRolesOfANewUserAreSavedAndShown()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = Sites.Browser())
            {
                browser.PostAsync(url + "Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();

                var saved = browser.PostAsync(url + "Settings/SaveDefaultUserConfiguration", new FormUrlEncodedContent(new Dictionary<string, string> { { "SecurityRoles[0]", "8f1c2d3e-0000-4000-8000-000000000003" } })).Result;
                Assert.Contains("\"result\":\"OK\"", saved.Content.ReadAsStringAsync().Result);

                Assert.Contains("value=\"8f1c2d3e-0000-4000-8000-000000000003\"", browser.GetStringAsync(url + "Settings/ShowDefaultUserProperties").Result);
                // New users of the other tests get no role again.
                browser.PostAsync(url + "Settings/SaveDefaultUserConfiguration", new FormUrlEncodedContent(new Dictionary<string, string>())).Wait();
                Assert.DoesNotContain("value=\"8f1c2d3e-0000-4000-8000-000000000003\"", browser.GetStringAsync(url + "Settings/ShowDefaultUserProperties").Result);
            }
        }

        /// <summary>
        /// A browser's IANA zone is converted to a Windows id only where the machine names its zones so (not under Mono).
        /// </summary>
        [Fact]
        public void TheBrowsersTimeZoneIsLookedUpOnBothSites()
        {
            foreach (var url in new[] { Sites.OrganizationUrl, Sites.SystemAdminUrl })
            {
                using (var browser = Sites.Browser())
                {
                    browser.PostAsync(url + "Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();

                    var zone = browser.GetStringAsync(url + "Settings/GetTimeZoneById?Timezone=Europe/Helsinki&IanaFormat=true").Result;

                    Assert.Contains("\"result\":\"OK\"", zone);
                    Assert.Contains("Europe/Helsinki", zone);
                }
            }
        }
    }
}
