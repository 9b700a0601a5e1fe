using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class PanelTests
    {
        [Fact]
        public void APanelOfNoPackageIsRefusedWithTheOperationItNeeds()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "UserName", "administrator" },
                    { "Password", "Fennorix.2026" }
                })).Wait();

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
