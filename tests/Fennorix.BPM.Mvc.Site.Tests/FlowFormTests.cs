using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The start form panel of a version its user holds checked out, and the stages of a template.
    /// </summary>
    public class FlowFormTests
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

        [Fact]
        public void ACheckedOutVersionsStartFormIsEditableAndATemplatesStageIsListed()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var templateId = (string)JObject.Parse(Post(browser, "Package/AddTemplate", new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Claim " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                }))["data"]["id"];
                var versionId = (string)JObject.Parse(Post(browser, "Package/AddTemplateVersion", new Dictionary<string, string>
                {
                    { "element[ContainerId]", templateId }, { "element[Name]", "Second" }, { "element[Description]", "y" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[TemplateVersionPatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }
                }))["data"]["id"];
                var form = Read(browser.GetAsync("Templates/FlowForm?isReadOnly=false&templateId=" + templateId + "&versionId=" + versionId).Result);
                Post(browser, "Templates/TemplateStageProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "list", "{\"Name\":\"Review\"}" }
                });
                var stages = Read(browser.GetAsync("Templates/TemplateStageList?templateId=" + templateId).Result);

                Assert.Contains("data-module=\"FlowFormPanel\"", form);
                Assert.Contains("data-allow-save=\"true\"", form);
                Assert.Contains("<td>Review</td>", stages);
            }
        }

        [Fact]
        public void AVersionPostedToTheStartFormActionShowsItsStartForm()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var startForm = Guid.NewGuid().ToString();
                var editForm = Guid.NewGuid().ToString();
                var version = "{\"Id\":\"" + Guid.NewGuid() + "\",\"TemplateId\":\"" + Guid.NewGuid() + "\",\"FlowFormConfig\":{\"CustomForm\":{\"Id\":\"" + startForm
                    + "\"}},\"FlowEditFormConfig\":{\"CustomForm\":{\"Id\":\"" + editForm + "\"}}}";

                var form = Post(browser, "Templates/FlowForm", new Dictionary<string, string> { { "templateVersion", version }, { "isReadOnly", "true" } });

                Assert.Contains("value=\"" + startForm + "\"", form);
                Assert.DoesNotContain(editForm, form);
            }
        }
    }
}
