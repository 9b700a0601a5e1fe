using System;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>
        /// The value is new on every run, so the form can only show it if this save reached the
        /// Backend API and was read back.
        /// </summary>
        [Fact]
        public void AChangedSystemParameterIsReadBackOnItsFormThatNamesItAndLabelsItsFields()
        {
            var url = Sites.SystemAdminUrl;
            var value = "mail" + Guid.NewGuid().ToString("N") + "@localhost";
            using (var browser = LoggedOn(url))
            {
                var updated = Post(browser, url + "SystemParameters/UpdateSystemParameter", new FormUrlEncodedContent(new Dictionary<string, string> { { "Name", "SmtpFromAddress" }, { "ParameterValue", value } }));
                Assert.Contains("\"result\":\"OK\"", updated);

                var form = browser.GetStringAsync(url + "SystemParameters/ShowSystemParameter?systemParameterName=SmtpFromAddress&readOnly=false").Result;
                Assert.Contains("value=\"" + value + "\"", form);
                // This matches the view's markup literally, including the two spaces before class,
                // so a whitespace change in the form breaks it.
                Assert.Contains("name=\"Name\" value=\"SmtpFromAddress\"  class=\"panel-title\"", form);
                Assert.Contains("/> UseDefaultValue</label>", form);
                Assert.Contains("<label>CustomValue</label><input type=\"text\" name=\"DefaultValue\"", form);
            }
        }

        /// <summary>
        /// The tool security page's form posted as a browser sends it (an unticked box posts nothing): the role Users is given
        /// one operation, then none, and the administrators keep theirs.
        /// </summary>
        [Fact]
        public void AnOperationTickedForARoleOnTheToolSecurityPageIsSavedAndUntickedAgain()
        {
            var url = Sites.SystemAdminUrl;
            // The role Users by its id. Its row on the page is found through its data-role
            // attribute.
            const string users = "8f1c2d3e-0000-4000-8000-000000000005";
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                // The page is fetched again at each use, so every count and row reflects the last
                // save.
                Func<string> page = () => browser.GetStringAsync(url + "Settings/ShowToolSecurityConfiguration").Result;
                // This takes the Users row from its data-role attribute up to its first closing
                // tr. If the id is not on the page, IndexOf gives -1 and Substring throws.
                Func<string, string> row = html => html.Substring(html.IndexOf("data-role=\"" + users)).Split(new[] { "</tr>" }, StringSplitOptions.None)[0];
                // These are the ticked boxes outside the Users row, counted before any change. The
                // last assertion compares with this count to show the other roles kept theirs.
                var administrators = Regex.Matches(page(), " checked />").Count - Regex.Matches(row(page()), " checked />").Count;

                // Only AuditItem is ticked in the Users row. Every other row posts the boxes it
                // already has ticked.
                Assert.Contains("\"result\":\"OK\"", AdminPagesTests.Post(browser, url + "Settings/SaveToolSecurityConfiguration", ToolSecurityForm(page(), users, "AuditItem")));
                var ticked = page();
                // No title ever equals null, because an unmatched group's Value is an empty
                // string. So no box of the Users row is posted, which unticks them all.
                AdminPagesTests.Post(browser, url + "Settings/SaveToolSecurityConfiguration", ToolSecurityForm(ticked, users, null));
                var unticked = page();

                Assert.Equal(new[] { "AuditItem" }, Regex.Matches(row(ticked), "title=\"(\\w+)\" checked").Cast<Match>().Select(m => m.Groups[1].Value));
                Assert.DoesNotContain(" checked />", row(unticked));
                Assert.Equal(administrators, Regex.Matches(unticked, " checked />").Count);
            }
        }

        /// <summary>
        /// The fields the tool security form posts: every hidden one, and the ticked boxes, in the role's row only the one named.
        /// </summary>
        private static string[] ToolSecurityForm(string page, string role, string tick)
        {
            var fields = new List<string>();
            // Each piece after Skip(1) starts with a role id, which is why StartsWith(role) finds
            // the role's row. Inputs before the first row are not posted.
            foreach (var row in page.Split(new[] { "<tr data-role=\"" }, StringSplitOptions.None).Skip(1))
                foreach (Match input in Regex.Matches(row, "<input type=\"(hidden|checkbox)\" name=\"([^\"]*)\" value=\"([^\"]*)\"(?: title=\"(\\w+)\")? ?(checked)?"))
                    if (input.Groups[1].Value == "hidden" || (row.StartsWith(role) ? input.Groups[4].Value == tick : input.Groups[5].Success))
                        fields.AddRange(new[] { input.Groups[2].Value, input.Groups[3].Value });
            // Names and values alternate in the array, one pair per posted input.
            return fields.ToArray();
        }

        /// <summary>
        /// The tenant's name is new on every run, so the list can only contain it if this add
        /// succeeded.
        /// </summary>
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

        /// <summary>
        /// The expected date is the test machine's local day at midnight. The site must count on
        /// the same day, so a run across midnight can fail.
        /// </summary>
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
                // The signature is made up, so the licence cannot verify whatever the other fields
                // claim.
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
                // The first save stores the password secret.
                var saved = Post(browser, url + "NotificationSenders/UpdateNotificationSender", Sender("00000000-0000-0000-0000-000000000000", name, "secret"));
                Assert.Contains("\"result\":\"OK\"", saved);
                // The id is taken from the list entry whose serviceName follows it directly. The
                // name is unique, so at most one entry matches; if none does, the id is empty.
                var id = Regex.Match(browser.GetStringAsync(url + "NotificationSenders/GetNotificationSenders").Result, "\"id\":\"([^\"]+)\",\"serviceName\":\"" + name).Groups[1].Value;

                // A blank password is saved again, and its reply is not checked.
                Post(browser, url + "NotificationSenders/UpdateNotificationSender", Sender(id, name, ""));

                var panel = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=" + id).Result;
                Assert.Contains("smtp.example.org", panel);
                // The editable panel still shows secret after the blank save, which shows the
                // stored password was kept.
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
                // This controller answers "Success" where the others answer "OK".
                var added = Post(browser, url + "ExtendedProperties/AddUserExtendedProperty", new FormUrlEncodedContent(new Dictionary<string, string> { { "Key", key }, { "Text", "Badge" }, { "Type", "String" } }));
                Assert.Contains("\"result\":\"Success\"", added);
                // A second add with the same key is refused.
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
            // CustomConfig is a JSON string inside the outer JSON, so its quotes are escaped once
            // more. The password is inserted unescaped and must hold no quote or backslash.
            var configuration = "{\\\"Host\\\":\\\"smtp.example.org\\\",\\\"Port\\\":2525,\\\"UserName\\\":\\\"mailer\\\",\\\"Password\\\":\\\"" + password + "\\\"}";
            return new StringContent("{\"Id\":\"" + id + "\",\"ServiceName\":\"" + name + "\",\"Type\":\"GenericSmtp\",\"Enabled\":true,\"CustomConfig\":\"" + configuration + "\"}", Encoding.UTF8, "application/json");
        }

        private static HttpClient LoggedOn(string url)
        {
            var browser = Sites.Browser();
            // The login reply is not checked, so a failed login only shows up at a later
            // assertion.
            Post(browser, url + "Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } }));
            return browser;
        }

        private static string Post(HttpClient browser, string url, HttpContent content)
        {
            // This blocks on the result and returns the body whatever the status code.
            return browser.PostAsync(url, content).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
