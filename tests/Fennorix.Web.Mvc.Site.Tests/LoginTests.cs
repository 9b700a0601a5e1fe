using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class LoginTests
    {
        [Fact]
        public void AdministratorLogsOnThroughTheLoginPage()
        {
            using (var browser = Portal.NewBrowser())
            {
                var page = browser.GetAsync("Home/Login").Result;
                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                Assert.Contains("id=\"loginForm\"", page.Content.ReadAsStringAsync().Result);

                // A successful log-on redirects. A refused one shows the page again with 200, as
                // below.
                var logOn = browser.PostAsync("Home/Login", Form("administrator", "Fennorix.2026")).Result;
                Assert.Equal(HttpStatusCode.Redirect, logOn.StatusCode);

                var home = browser.GetAsync("Home/Index").Result;
                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("Administrator", home.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void TheHomeDashboardOpensAfterTheLogOnWithItsItems()
        {
            string chart = Database.AddChartToTheHomeDashboard();
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // This fixed id is the home dashboard's id, the same one the Home link points to.
                var home = browser.GetAsync("Dashboard/Display?dashboardId=00000000-0000-0000-0000-000000000001&isPersonal=False").Result;

                Assert.Equal(HttpStatusCode.OK, home.StatusCode);
                Assert.Contains("data-chart-id=\"" + chart + "\"", home.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void AWrongPasswordIsRefusedWithTheProductsMessage()
        {
            using (var browser = Portal.NewBrowser())
            {
                var refused = browser.PostAsync("Home/Login", Form("administrator", "wrong")).Result;

                Assert.Equal(HttpStatusCode.OK, refused.StatusCode);
                Assert.Contains("You must supply valid credentials. Please complete the user name and password.", refused.Content.ReadAsStringAsync().Result);
                // The refused log-on left no session, so Home/Index redirects.
                Assert.Equal(HttpStatusCode.Redirect, browser.GetAsync("Home/Index").Result.StatusCode);
            }
        }

        [Fact]
        public void AnUnknownShortenedLinkShowsTheGuestErrorPage()
        {
            using (var browser = Portal.NewBrowser())
            {
                var page = browser.GetAsync("ShortenedLink/RedirectToLink?code=unknown").Result;

                Assert.Equal(HttpStatusCode.OK, page.StatusCode);
                // The message key is matched exactly as it is spelled.
                Assert.Contains("id=\"errorMessage\">AnErrorOcurred<", page.Content.ReadAsStringAsync().Result);
            }
        }

        private static FormUrlEncodedContent Form(string userName, string password)
        {
            return new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", userName }, { "Password", password } });
        }
    }
}
