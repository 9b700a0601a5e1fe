using System;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The system admin site's sender pages as an editor opens them, and the licence upload without a file.
    /// </summary>
    public class SenderPageTests
    {
        /// <summary>
        /// A seeded mail sender. Its form is checked against that of a sender this test creates.
        /// </summary>
        private const string EmailSender = "8f1c2d3e-0000-4000-8000-000000000101";

        [Fact]
        public void AnSmtpSendersServerIsEditableAndTheSeededMailSenderHasTheSameForm()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var page = SmtpSenderPage(browser, url, "");
                var email = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=" + EmailSender).Result;

                Assert.Matches("name=\"Host\" value=\"127.0.0.1\"\\s*/>", page);
                Assert.Matches("name=\"Port\" value=\"2525\"\\s*/>", page);
                Assert.Matches("name=\"Host\" value=\"127.0.0.1\"\\s*/>", email);
                Assert.Matches("name=\"SystemEmail\" value=\"notifications@localhost\"\\s*/>", email);
            }
        }

        [Fact]
        public void TheConfigurationPanelsTitleIsToldApartFromTheSendersName()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                // The setting's quotes carry backslashes because it is spliced into CustomConfig,
                // a JSON string that itself holds JSON.
                var page = SmtpSenderPage(browser, url, ",\\\"SystemUserName\\\":\\\"Mailer\\\"");

                // The panel title's Name input is followed by its class. The other Name input
                // holds SystemUserName "Mailer" and closes the tag.
                Assert.Matches("name=\"Name\" value=\"[^\"]*\"\\s*class=\"panel-title\"", page);
                Assert.Matches("name=\"Name\" value=\"Mailer\"\\s*/>", page);
            }
        }

        [Fact]
        public void ALicenceUploadWithoutAFileShowsTheSitesMessage()
        {
            var url = Sites.SystemAdminUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                // Only the submit field is sent, with no file part.
                var upload = new MultipartFormDataContent { { new StringContent("Upload"), "submit" } };
                var answer = browser.PostAsync(url + "License/AddLicense", upload).Result.Content.ReadAsStringAsync().Result;

                Assert.Contains("InvalidFile", answer);
                // The page must show the site's own message, not an unhandled exception's text.
                Assert.DoesNotContain("Exception of type", answer);
            }
        }

        private static string SmtpSenderPage(HttpClient browser, string url, string moreSettings)
        {
            var name = "Mail" + Guid.NewGuid().ToString("N");
            // The answer is not checked. The new sender is found afterwards by its fresh
            // ServiceName in the list.
            browser.PostAsync(url + "NotificationSenders/UpdateNotificationSender", new StringContent("{\"Id\":\"" + Guid.Empty + "\",\"ServiceName\":\"" + name +
                "\",\"Type\":\"GenericSmtp\",\"Enabled\":true,\"CustomConfig\":\"{\\\"Host\\\":\\\"127.0.0.1\\\",\\\"Port\\\":2525" + moreSettings + "}\"}", Encoding.UTF8, "application/json")).Wait();
            var list = browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSenders").Result;
            // The pattern depends on the row markup, spaces included: an empty first cell, then
            // the name. With no match, senderId is empty.
            var senderId = Regex.Match(list, "data-id=\"([0-9a-f-]+)\"> <td></td>  <td>" + name + "<").Groups[1].Value;
            return browser.GetStringAsync(url + "NotificationSenders/ShowNotificationSender?isReadOnly=false&notificationSenderId=" + senderId).Result;
        }
    }
}
