using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class PanelTests
    {
        private static HttpClient Administrator()
        {
            var browser = Sites.Browser();
            browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "UserName", "administrator" },
                { "Password", "Fennorix.2026" }
            })).Wait();
            return browser;
        }

        [Fact]
        public void TheSearchPanelOpens()
        {
            using (var browser = Administrator())
            {
                var panel = browser.GetAsync("Package/GeneralSearch").Result;

                Assert.Equal(HttpStatusCode.OK, panel.StatusCode);
                Assert.Contains("data-module=\"SearchPanel\"", panel.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void APanelOfNoPackageIsRefusedWithTheOperationItNeeds()
        {
            using (var browser = Administrator())
            {
                var panel = browser.GetAsync("Package/AddPackage?containerId=none&parentName=x&parentDescription=x").Result;
                var refusal = browser.GetAsync(panel.Headers.Location).Result;

                Assert.Equal(HttpStatusCode.Found, panel.StatusCode);
                Assert.StartsWith("/Home/UnauthorizedRedirect", panel.Headers.Location.OriginalString);
                Assert.Equal((HttpStatusCode)403, refusal.StatusCode);
                Assert.Contains("id=\"unauthorized\"", refusal.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
