using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class LogOnTests
    {
        [Fact]
        public void AdministratorLogsOnAndSeesTheMainPage()
        {
            using (var browser = Sites.Browser())
            {
                var logOn = browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "UserName", "administrator" },
                    { "Password", "Fennorix.2026" }
                })).Result;
                var main = browser.GetAsync("Home/Index").Result;

                Assert.Equal(HttpStatusCode.Found, logOn.StatusCode);
                Assert.Equal("/Home/Index", logOn.Headers.Location.OriginalString);
                Assert.Equal(HttpStatusCode.OK, main.StatusCode);
                Assert.Contains("Administrator", main.Content.ReadAsStringAsync().Result);
            }
        }
    }
}
