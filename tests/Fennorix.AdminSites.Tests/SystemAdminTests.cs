using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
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
        public void ATenantCreatedOnTheSettingsPageIsListed()
        {
            var url = Sites.SystemAdminUrl;
            var name = "Tenant" + Guid.NewGuid().ToString("N");
            using (var browser = LoggedOn(url))
            {
                var added = Post(browser, url + "Settings/AddTenant", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "Tenant.Name", name }, { "AdminLoginName", "admin" }, { "AdminUserName", "Admin" }, { "Language", "EN" }
                }));
                Assert.Contains("\"result\":\"OK\"", added);

                Assert.Contains("<td>" + name + "</td>", browser.GetStringAsync(url + "Settings/ShowTenantList").Result);
            }
        }

        [Fact]
        public void TheStatisticsCountTodaysEnabledUsers()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = LoggedOn(url))
            {
                var history = browser.GetStringAsync(url + "Statistics/GetLicenseUsageHistorySumUp").Result;

                Assert.Contains("{\"date\":\"" + DateTime.Today.ToString("yyyy-MM-dd") + "T00:00:00\",\"enabledUsers\":", history);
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

        /// <summary>
        /// A password left blank keeps the stored one, which a read-only panel leaves out.
        /// </summary>
        [Fact]
        public void ASavedSmtpSenderIsReadBack()
        {
            var url = Sites.SystemAdminUrl;
            var name = "Mail" + Guid.NewGuid().ToString("N");
            using (var browser = LoggedOn(url))
            {
                var saved = Post(browser, url + "NotificationSenders/UpdateNotificationSender", Sender("00000000-0000-0000-0000-000000000000", name, "secret"));
                Assert.Contains("\"result\":\"OK\"", saved);
                var id = Regex.Match(browser.GetStringAsync(url + "NotificationSenders/GetNotificationSenders").Result, "\"id\":\"([^\"]+)\",\"serviceName\":\"" + name).Groups[1].Value;

                Post(browser, url + "NotificationSenders/UpdateNotificationSender", Sender(id, name, ""));

                var panel = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=" + id).Result;
                Assert.Contains("smtp.example.org", panel);
                Assert.Contains("secret", panel);
                Assert.DoesNotContain("secret", browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=true&notificationSenderId=" + id).Result);
            }
        }

        [Fact]
        public void AnExtendedPropertyAddedAndChangedIsReadBack()
        {
            var url = Sites.SystemAdminUrl;
            var key = "Badge" + Guid.NewGuid().ToString("N");
            using (var browser = LoggedOn(url))
            {
                var added = Post(browser, url + "ExtendedProperties/AddUserExtendedProperty", new FormUrlEncodedContent(new Dictionary<string, string> { { "Key", key }, { "Text", "Badge" }, { "Type", "String" } }));
                Assert.Contains("\"result\":\"Success\"", added);
                Assert.DoesNotContain("\"result\":\"Success\"", Post(browser, url + "ExtendedProperties/AddUserExtendedProperty", new FormUrlEncodedContent(new Dictionary<string, string> { { "Key", key }, { "Text", "Again" } })));

                Post(browser, url + "ExtendedProperties/UpdateUserExtendedProperty", new FormUrlEncodedContent(new Dictionary<string, string> { { "Key", key }, { "Text", "Badge number" }, { "Type", "Number" } }));

                Assert.Contains("value=\"Badge number\"", browser.GetStringAsync(url + "ExtendedProperties/ShowUserExtendedProperty?Key=" + key).Result);
                Assert.Contains("<td>" + key + "</td>", browser.GetStringAsync(url + "ExtendedProperties/ShowUserExtendedProperties").Result);
            }
        }

        [Fact]
        public void TheServicesStatusListsTheRegisteredServices()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = LoggedOn(url))
            {
                Assert.Contains("<td>Fennorix.BackEnd.HostService</td>", browser.GetStringAsync(url + "ServicesStatus/ShowServicesStatus").Result);
            }
        }

        private static StringContent Sender(string id, string name, string password)
        {
            var configuration = "{\\\"Host\\\":\\\"smtp.example.org\\\",\\\"Port\\\":2525,\\\"UserName\\\":\\\"mailer\\\",\\\"Password\\\":\\\"" + password + "\\\"}";
            return new StringContent("{\"Id\":\"" + id + "\",\"ServiceName\":\"" + name + "\",\"Type\":\"GenericSmtp\",\"Enabled\":true,\"CustomConfig\":\"" + configuration + "\"}", Encoding.UTF8, "application/json");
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
