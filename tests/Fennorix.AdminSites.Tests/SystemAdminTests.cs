using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The system admin site changes the installation through the Backend API's SAM operations, as
    /// its SystemParameters and License controllers call them.
    /// </summary>
    public class SystemAdminTests
    {
        [Fact]
        public void AChangedSystemParameterIsReadBack()
        {
            var url = Sites.SystemAdminUrl;
            var value = "mail" + Guid.NewGuid().ToString("N") + "@localhost";
            using (var browser = LoggedOn(url))
            {
                var updated = Post(browser, url + "SystemParameters/UpdateSystemParameter", new FormUrlEncodedContent(new Dictionary<string, string> { { "Name", "SmtpFromAddress" }, { "ParameterValue", value } }));
                Assert.Contains("\"result\":\"OK\"", updated);

                Assert.Contains("value=\"" + value + "\"", browser.GetStringAsync(url + "SystemParameters/ShowSystemParameter?systemParameterName=SmtpFromAddress&readOnly=false").Result);
            }
        }

        [Fact]
        public void AMadeUpLicenceIsRefused()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = LoggedOn(url))
            {
                var form = new MultipartFormDataContent();
                form.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("{\"Organization\":\"Fennorix\",\"LicenseType\":\"Unlimited\",\"Signature\":\"AAAA\"}")), "licenseFile", "license.json");

                var answer = Post(browser, url + "License/AddLicense", form);

                Assert.DoesNotContain("\"result\":\"OK\"", answer);
                Assert.Contains("licence cannot be verified", answer);
            }
        }

        private static HttpClient LoggedOn(string url)
        {
            var browser = Sites.Browser();
            Post(browser, url + "Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } }));
            return browser;
        }

        private static string Post(HttpClient browser, string url, HttpContent content)
        {
            return browser.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
