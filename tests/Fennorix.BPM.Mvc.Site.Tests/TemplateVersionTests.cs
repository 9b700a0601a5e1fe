using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A template's new version made from its panel, its working copy read and checked in.
    /// </summary>
    public class TemplateVersionTests
    {
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        /// <summary>
        /// Posts a form and parses the reply as JSON, failing on any status but 200.
        /// </summary>
        private static JObject Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            return JObject.Parse(Read(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result));
        }

        [Fact]
        public void ANewVersionOfATemplateIsMadeCheckedOutReadAndCheckedIn()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var template = Post(browser, "Package/AddTemplate", new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Leave " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                });
                var templateId = (string)template["data"]["id"];
                // The version is added under the template, so its ContainerId is the template's
                // id.
                var version = Post(browser, "Package/AddTemplateVersion", new Dictionary<string, string>
                {
                    { "element[ContainerId]", templateId }, { "element[Name]", "Second" }, { "element[Description]", "y" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[TemplateVersionPatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }
                });
                var versionId = (string)version["data"]["id"];
                // No check-out is made for the version; the working copy must be readable because
                // a new version comes back checked out.
                var workingCopy = JObject.Parse(Read(browser.GetAsync("Package/GetTemplateVersionTemp?templateId=" + templateId + "&versionId=" + versionId).Result));
                var checkedIn = JObject.Parse(Read(browser.GetAsync("Package/CheckInTemplateVersionFromTemp?comment=First&templateId=" + templateId + "&versionId=" + versionId).Result));

                Assert.Equal("Second", (string)version["data"]["name"]);
                Assert.Equal("CheckedOut", (string)version["data"]["checkoutStatus"]);
                // The working copy must still name the template as its container.
                Assert.Equal(templateId, (string)workingCopy["data"]["containerId"]);
                Assert.Equal("Second", (string)workingCopy["data"]["name"]);
                Assert.Equal(versionId, (string)checkedIn["data"]["id"]);
                // Check-in returns the same version, no longer checked out.
                Assert.Equal("NotCheckedOut", (string)checkedIn["data"]["checkoutStatus"]);
            }
        }
    }
}
