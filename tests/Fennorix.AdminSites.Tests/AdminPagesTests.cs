/*
 * Drives the admin sites over HTTP the way a browser does. Each test gets a client from LoggedOn,
 * which posts the login form on the client that Sites.Browser returns, and then uses that same
 * client for every request. Pages are fetched with GetStringAsync, and forms are sent with Post
 * (form-encoded pairs) or Json (a raw JSON body). The replies are checked by substring or regex
 * match against the HTML or JSON text. Names are suffixed with a fresh Guid so that a regex over a
 * list finds the entry made in this run and not one left by an earlier run.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The admin sites' pages as a user reaches them: the layout's links, the forms of a node's, a calendar's and a
    /// sender's pages, and what those forms post.
    /// </summary>
    public class AdminPagesTests
    {
        /// <summary>
        /// Used as the parent of the node that is created and as the node the directory explorer
        /// imports into, so the site must already hold a node with this id.
        /// </summary>
        private const string Root = "11111111-1111-1111-1111-111111111111";

        [Fact]
        public void ANodePageHoldsTheFormsOfItsActionsAndAGroupMadeOnItHoldsTheUser()
        {
            var url = Sites.OrganizationUrl;
            var tag = Guid.NewGuid().ToString("N");
            using (var browser = LoggedOn(url))
            {
                var home = browser.GetStringAsync(url + "Home/Index").Result;
                Assert.Contains("href=\"/Calendar/ShowCalendars\"", home);
                Assert.Contains("href=\"/SecurityProvider/ShowSecurityProviders\"", home);

                // Create answers with JSON; the regex takes the first "nodeId":"…" value, and with
                // no match Groups[1].Value is an empty string.
                var created = Post(browser, url + "OrganizationNode/Create", "parentId", Root, "name", "Sales " + tag);
                var nodeId = Regex.Match(created, "\"nodeId\":\"([^\"]+)\"").Groups[1].Value;
                var page = browser.GetStringAsync(url + "OrganizationNode/ShowOrganizationNodeProperties?nodeId=" + nodeId).Result;
                foreach (var action in new[] { "/OrganizationNode/SaveOrganizationNodeConfiguration", "/OrganizationNode/Create", "/OrganizationNode/Move", "/Member/Move", "/Member/CreateUser", "/Member/CreateGroup" })
                    Assert.Contains("action=\"" + action + "\"", page);

                var user = Post(browser, url + "Member/CreateUser", "nodeId", nodeId, "name", "Ulla " + tag, "loginName", "ulla" + tag);
                // IgnoreCase lets the key match whether the reply spells it userId or UserId.
                var userId = Regex.Match(user, "\"userId\":\"([^\"]+)\"", RegexOptions.IgnoreCase).Groups[1].Value;
                // The members field carries the new user's id, so the reply echoing ["id"] shows
                // the user was put in the group.
                var group = Post(browser, url + "Member/CreateGroup", "nodeId", nodeId, "name", "Reviewers " + tag, "members", userId);
                var members = browser.GetStringAsync(url + "OrganizationNode/GetMembers?nodeId=" + nodeId).Result;

                Assert.Contains("\"result\":\"OK\"", group);
                Assert.Contains("\"members\":[\"" + userId + "\"]", group);
                Assert.Contains("\"Name\":\"Reviewers " + tag + "\"", members);
            }
        }

        [Fact]
        public void ACalendarSavedOnItsPageIsListedWithItsWorkingDaysAndOneWithoutANameIsRefused()
        {
            var url = Sites.OrganizationUrl;
            var name = "Shifts " + Guid.NewGuid().ToString("N");
            using (var browser = LoggedOn(url))
            {
                var form = browser.GetStringAsync(url + "Calendar/ShowCalendarProperties").Result;
                // A blank calendar form starts with Monday to Friday, 1 to 5.
                Assert.Contains("name=\"WorkingDays\" value=\"1,2,3,4,5\"", form);

                // Both posts send Guid.Empty as CalendarId; only the empty Name makes the first
                // one differ and be refused.
                var refused = Post(browser, url + "Calendar/SaveCalendarConfiguration", "CalendarId", Guid.Empty.ToString(), "Name", "", "WorkingDays", "1,2,3,4,5");
                var saved = Post(browser, url + "Calendar/SaveCalendarConfiguration", "CalendarId", Guid.Empty.ToString(), "Name", name, "WorkingDays", "1,2,3,4,5,6");
                var list = browser.GetStringAsync(url + "Calendar/ShowCalendars").Result;
                // Without RegexOptions.Singleline the '.' in .*? does not cross newlines, so the
                // name cell and its calendarId link must be on the same line of the list's HTML.
                var calendarId = Regex.Match(list, "<td>" + name + "</td>.*?calendarId=([0-9a-f-]+)").Groups[1].Value;
                var page = browser.GetStringAsync(url + "Calendar/ShowCalendarProperties?calendarId=" + calendarId).Result;

                Assert.Contains("\"result\":\"Error\"", refused);
                Assert.Contains("\"result\":\"OK\"", saved);
                Assert.Contains("name=\"WorkingDays\" value=\"1,2,3,4,5,6\"", page);
                // Day 6, added on save, must appear as a checked box when the page is read back.
                Assert.Contains("value=\"6\" checked", page);
            }
        }

        [Fact]
        public void ASendersPageHoldsItsConfigurationAndTheTenantsOwnSettingsAreSavedThroughTheSite()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = LoggedOn(url))
            {
                var name = "Mail" + Guid.NewGuid().ToString("N");
                // CustomConfig is a JSON string nested inside JSON, so its quotes are escaped
                // twice: the C# text \\\" puts \" into the body.
                Json(browser, url + "NotificationSenders/UpdateNotificationSender",
                    "{\"Id\":\"" + Guid.Empty + "\",\"ServiceName\":\"" + name + "\",\"Type\":\"GenericSmtp\",\"Enabled\":true,\"CustomConfig\":\"{\\\"Host\\\":\\\"127.0.0.1\\\"}\"}");
                var list = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSenders").Result;
                // The pattern depends on the row's exact markup: the data-id attribute, then ">
                // <td></td>  <td>" with one and then two spaces before the name.
                var senderId = Regex.Match(list, "data-id=\"([0-9a-f-]+)\"> <td></td>  <td>" + name + "<").Groups[1].Value;
                var page = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=" + senderId).Result;

                // Here Configuration is a JSON object, not a string as CustomConfig was above, and
                // it holds the tenant's own host and port.
                var saved = Json(browser, url + "NotificationSenders/UpdateCustomSenderConfiguration",
                    "{\"SenderId\":\"" + senderId + "\",\"Type\":\"GenericSmtp\",\"Enabled\":true,\"Configuration\":{\"Host\":\"mail.tenant\",\"Port\":2526}}");
                var settings = browser.GetStringAsync(url + "NotificationSenders/ShowSenderConfiguration?isReadOnly=false&notificationSenderId=" + senderId).Result;

                // The sender's page shows the host saved with the sender; the settings page
                // checked below shows the tenant's host instead.
                Assert.Contains("value=\"127.0.0.1\"", page);
                Assert.Contains("/NotificationSenders/ShowSenderConfiguration?notificationSenderId=" + senderId, page);
                Assert.Contains("\"result\":\"OK\"", saved);
                Assert.Contains("value=\"mail.tenant\"", settings);
            }
        }

        [Fact]
        public void AnExtendedPropertyPanelOpenedWithoutAKeyIsANewPropertysFormAndTheLicencePageTakesAFile()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = LoggedOn(url))
            {
                var form = browser.GetStringAsync(url + "ExtendedProperties/ShowUserExtendedProperty").Result;
                var licences = browser.GetStringAsync(url + "License/ShowLicenseViewer").Result;

                Assert.Contains("action=\"/ExtendedProperties/AddUserExtendedProperty\"", form);
                // Opened with no key, the panel's Key input is empty, which marks it as the form
                // for a new property.
                Assert.Contains("name=\"Key\" value=\"\"", form);
                Assert.Contains("<input type=\"file\" name=\"licenseFile\" />", licences);
            }
        }

        /// <summary>
        /// The directory explorer opened to import a directory user's data into a user is given no node; opened to import
        /// users into a node, its form carries the node.
        /// </summary>
        [Fact]
        public void TheDirectoryExplorerOpensForAUsersDataWithoutANodeAndCarriesTheNodeItImportsInto()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = LoggedOn(url))
            {
                // GetAsync is used rather than GetStringAsync because the latter throws on a
                // non-success status, and the test wants to assert the status code itself.
                var user = browser.GetAsync(url + "SecurityProvider/ShowLdapSecurityProviders?IncludesUserTable=true&SingleSelection=true&IsUserSelect=true&ItemName=Ulla&ItemId=" + Guid.NewGuid()).Result;
                var node = Post(browser, url + "SecurityProvider/ShowDirectoryProviders", "IncludesUserTable", "true", "ItemName", "Organization", "ItemId", Root, "nodeId", Root);

                Assert.Equal(System.Net.HttpStatusCode.OK, user.StatusCode);
                Assert.Contains("id=\"DirectoryExplorer\"", user.Content.ReadAsStringAsync().Result);
                Assert.Contains("name=\"NodeId\" value=\"" + Root + "\"", node);
            }
        }

        /// <summary>
        /// A cloud directory saved on its page (disabled, so that no logon goes to it) reads back with its application's ids.
        /// </summary>
        [Fact]
        public void ACloudProviderSavedOnItsPageKeepsItsApplicationsIds()
        {
            var url = Sites.OrganizationUrl;
            string name = "Cloud " + Guid.NewGuid().ToString("N"), clientId = Guid.NewGuid().ToString(), directoryId = Guid.NewGuid().ToString();
            using (var browser = LoggedOn(url))
            {
                Json(browser, url + "SecurityProvider/SaveSecurityProviderConfiguration", "{\"SecurityProviderId\":\"" + Guid.Empty + "\",\"Name\":\"" + name +
                    "\",\"ServiceType\":\"AzureActiveDirectory\",\"IsEnabled\":false,\"ClientId\":\"" + clientId + "\",\"DirectoryId\":\"" + directoryId + "\",\"AuthorityAudience\":\"AzureAdMyOrg\"}");
                var list = browser.GetStringAsync(url + "SecurityProvider/ShowSecurityProviders").Result;
                // The provider's name must directly follow the link's closing quote and bracket,
                // as in securityProviderId=id">name<.
                var providerId = Regex.Match(list, "securityProviderId=([0-9a-f-]+)\">" + name + "<").Groups[1].Value;
                var page = browser.GetStringAsync(url + "SecurityProvider/ShowSecurityProviderProperties?securityProviderId=" + providerId).Result;

                Assert.Contains("name=\"ClientId\" value=\"" + clientId + "\"", page);
                Assert.Contains("name=\"DirectoryId\" value=\"" + directoryId + "\"", page);
                Assert.Contains("name=\"AuthorityAudience\" value=\"AzureAdMyOrg\"", page);
            }
        }

        [Fact]
        public void TheResourcesScriptIsAClosedObjectWithQuotedValues()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = LoggedOn(url))
            {
                var script = browser.GetStringAsync(url + "Layout/Resources").Result;

                // A key True followed by a quoted value shows that values are written as quoted
                // strings.
                Assert.Contains("True:\"", script);
                // TrimEnd drops trailing whitespace and newlines so that the script's closing "};"
                // is the last thing in the text.
                Assert.EndsWith("};", script.TrimEnd());
            }
        }

        internal static HttpClient LoggedOn(string url)
        {
            var browser = Sites.Browser();
            // The login reply is not checked; a failed logon shows up only when a later page
            // assertion fails.
            Post(browser, url + "Home/Login", "UserName", "administrator", "Password", "Fennorix.2026");
            return browser;
        }

        internal static string Post(HttpClient browser, string url, params string[] form)
        {
            var fields = new List<KeyValuePair<string, string>>();
            // The form holds name, value pairs in turn, so its length must be even; an odd length
            // throws IndexOutOfRangeException when reading the value for the last name.
            for (int i = 0; i < form.Length; i += 2)
                fields.Add(new KeyValuePair<string, string>(form[i], form[i + 1]));
            // Blocks on .Result and returns the body whatever the status code, so an error page is
            // returned as text for the assertions to examine.
            return browser.PostAsync(url, new FormUrlEncodedContent(fields)).Result.Content.ReadAsStringAsync().Result;
        }

        internal static string Json(HttpClient browser, string url, string json)
        {
            // Same as Post, but the body is the given JSON text sent as UTF-8 with the
            // application/json content type.
            return browser.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result;
        }
    }
}
