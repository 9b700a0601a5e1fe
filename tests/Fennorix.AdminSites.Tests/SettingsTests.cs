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
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                // Posted as the page's boxes post the ticked roles, then with none ticked (new users of the other tests get no role again).
                var saved = AdminPagesTests.Post(browser, url + "Settings/SaveDefaultUserConfiguration", "SecurityRoles", "8f1c2d3e-0000-4000-8000-000000000003");
                var page = browser.GetStringAsync(url + "Settings/ShowDefaultUserProperties").Result;
                AdminPagesTests.Post(browser, url + "Settings/SaveDefaultUserConfiguration");
                var cleared = browser.GetStringAsync(url + "Settings/ShowDefaultUserProperties").Result;

                Assert.Contains("\"result\":\"OK\"", saved);
                // The tenant's roles are offered as boxes, system roles too, the saved one ticked.
                Assert.Contains("name=\"SecurityRoles\" value=\"8f1c2d3e-0000-4000-8000-000000000003\" checked=\"checked\" /> Administrators", page);
                Assert.Contains("name=\"SecurityRoles\" value=\"8f1c2d3e-0000-4000-8000-000000000005\" /> Users", page);
                Assert.Contains("name=\"SecurityRoles\" value=\"8f1c2d3e-0000-4000-8000-000000000003\" /> Administrators", cleared);
            }
        }

        /// <summary>
        /// The tool security page lists the roles with the tool's operations as boxes; a role posted with no operation
        /// ticked is saved with none.
        /// </summary>
        [Fact]
        public void AnOperationTickedForARoleIsSavedAndARoleWithNoneTickedHoldsNone()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var users = "{\"toolSecurityConfiguration\":[{\"Id\":\"8f1c2d3e-0000-4000-8000-000000000005\",\"Name\":\"Users\",\"MemberType\":\"Role\",\"SecurityOperationsAllowed\":[";
                var saved = AdminPagesTests.Json(browser, url + "Settings/SaveToolSecurityConfiguration", users + "{\"ItemId\":\"FennorixGARVAVIK\",\"Operation\":\"Open\",\"AccessLevel\":\"Allow\"}]}]}");
                var ticked = browser.GetStringAsync(url + "Settings/ShowToolSecurityConfiguration").Result;
                AdminPagesTests.Json(browser, url + "Settings/SaveToolSecurityConfiguration", users + "]}]}");
                var unticked = browser.GetStringAsync(url + "Settings/ShowToolSecurityConfiguration").Result;

                Assert.Contains("\"result\":\"OK\"", saved);
                Assert.Contains("<input type=\"checkbox\" value=\"Open\" title=\"Users Open\" checked=\"checked\" />", ticked);
                Assert.Contains("<input type=\"checkbox\" value=\"Open\" title=\"Users Open\" />", unticked);
                Assert.Contains("title=\"Administrators Audit\" checked=\"checked\"", unticked);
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
