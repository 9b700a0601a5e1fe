using System;
using System.Net;
using System.Net.Http;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class LoginAfterRestartTests
    {
        /// <summary>
        /// After the portal restarts, a browser keeps its sign-in ticket while the portal's in-process
        /// session is gone: the login page opens and the first log-on reaches the home dashboard.
        /// </summary>
        [Fact]
        public void ABrowserSignedInBeforeTheSessionWasLostLogsOnAtTheFirstTry()
        {
            var uri = new Uri(Portal.Url);
            var signedIn = new CookieContainer();
            using (var before = Browser(signedIn))
                Portal.LogOn(before);
            var cookies = new CookieContainer();
            foreach (Cookie cookie in signedIn.GetCookies(uri))
                if (cookie.Name != "ASP.NET_SessionId")
                    cookies.Add(uri, new Cookie(cookie.Name, cookie.Value));

            using (var browser = Browser(cookies))
            {
                Assert.Equal(HttpStatusCode.OK, browser.GetAsync("Home/Login").Result.StatusCode);
                Portal.LogOn(browser);
                Assert.Equal(HttpStatusCode.OK, browser.GetAsync("Dashboard/Display?dashboardId=00000000-0000-0000-0000-000000000001&isPersonal=False").Result.StatusCode);
            }
        }

        private static HttpClient Browser(CookieContainer cookies)
        {
            return new HttpClient(new HttpClientHandler { CookieContainer = cookies, AllowAutoRedirect = false }) { BaseAddress = new Uri(Portal.Url), Timeout = TimeSpan.FromMinutes(3) };
        }
    }
}
