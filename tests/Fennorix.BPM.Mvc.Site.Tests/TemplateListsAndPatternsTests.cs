using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A template's item lists for the holder of its check-out, and a template made from the seeded pattern.
    /// </summary>
    public class TemplateListsAndPatternsTests
    {
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        private static string Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            return Read(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>
        /// Logs the administrator on and returns the client; the caller disposes it. The log-on's
        /// reply is not checked.
        /// </summary>
        private static HttpClient Administrator()
        {
            var browser = Sites.Browser();
            browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
            return browser;
        }

        /// <summary>
        /// Adds a template under Root from the given pattern, Guid.Empty for none, and returns its
        /// id. IsBpmn is not posted here.
        /// </summary>
        private static string AddTemplate(HttpClient browser, string patternId)
        {
            return (string)JObject.Parse(Post(browser, "Package/AddTemplate", new Dictionary<string, string>
            {
                { "element[ContainerId]", Root }, { "element[Name]", "Lists " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                { "element[TemplatePatternId]", patternId }, { "element[CreateParentPackage]", "false" }
            }))["data"]["id"];
        }

        [Fact]
        public void TheHolderOfTheCheckOutIsOfferedAddAfterTheWorkingCopyIsSavedAndTheEventHandlerListIsATable()
        {
            using (var browser = Administrator())
            {
                var templateId = AddTemplate(browser, Guid.Empty.ToString());
                Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
                // the working copy saved as a panel's script saves it, with an event handler
                var template = (JObject)JObject.Parse(Read(browser.GetAsync("Package/GetTemplateTemp?templateId=" + templateId).Result))["data"];
                // Replaces the read copy's "eventHandlers" list with one handler, keeping the read
                // camel-case key.
                template["eventHandlers"] = new JArray(new JObject { ["Id"] = Guid.NewGuid(), ["ContainerId"] = templateId, ["Name"] = "Notifier" });
                Post(browser, "Package/UpdateTemplateTemp", new Dictionary<string, string> { { "packageItem", new JObject { ["Id"] = templateId }.ToString() }, { "json", template.ToString() } });

                var data = Read(browser.GetAsync("Templates/DataList?templateId=" + templateId).Result);
                var handlers = Post(browser, "Templates/TemplateEventHandlerListTab", new Dictionary<string, string> { { "packageId", templateId } });

                // The check-out's holder must be offered add on the data list after the save.
                Assert.Contains("id=\"add\"", data);
                // The handler list must be the Event tab's table with the saved handler in a row.
                Assert.Contains("data-tab-type=\"Event\"", handlers);
                Assert.Contains("<td>Notifier</td>", handlers);
            }
        }

        [Fact]
        public void TheStageEventHandlerAndValidationListsOfferAddToTheHolderOfTheCheckOutUntilItsCheckIn()
        {
            using (var browser = Administrator())
            {
                var templateId = AddTemplate(browser, Guid.Empty.ToString());
                Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
                // A function so the same three lists can be read before and after check-in; the
                // stage tab takes tempTemplateId, the other two packageId.
                Func<string[]> lists = () => new[]
                {
                    Post(browser, "Templates/StageListTab", new Dictionary<string, string> { { "tempTemplateId", templateId } }),
                    Post(browser, "Templates/TemplateEventHandlerListTab", new Dictionary<string, string> { { "packageId", templateId } }),
                    Post(browser, "Templates/TemplateValidationListTab", new Dictionary<string, string> { { "packageId", templateId } })
                };
                var checkedOut = lists();
                Read(browser.GetAsync("Package/CheckInTemplateFromTemp?comment=Lists&templateId=" + templateId).Result);

                Assert.All(checkedOut, list => Assert.Contains("id=\"add\"", list));
                // After check-in, no list may offer add.
                Assert.All(lists(), list => Assert.DoesNotContain("id=\"add\"", list));
            }
        }

        [Fact]
        public void ATemplateMadeFromTheHomeTabsPatternHoldsThePatternsDataAndRole()
        {
            using (var browser = Administrator())
            {
                var home = Read(browser.GetAsync("Home/GetHomeTab").Result);
                // The pattern id the home tab's link is expected to carry.
                var templateId = AddTemplate(browser, "b1e2c3d4-0000-4000-8000-000000000001");
                var data = Read(browser.GetAsync("Templates/DataList?templateId=" + templateId).Result);
                var roles = Read(browser.GetAsync("Templates/RoleList?templateId=" + templateId).Result);

                Assert.Contains("href=\"/Package/AddCustomTemplate?templatePatternId=b1e2c3d4-0000-4000-8000-000000000001&containerId=" + Root, home);
                // A template made from this pattern must already hold the pattern's data item and
                // role without any check-out.
                Assert.Contains("<td>Document</td>", data);
                Assert.Contains("<td>Approver</td>", roles);
            }
        }
    }
}
