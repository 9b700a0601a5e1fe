using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class BotTests
    {
        [Fact]
        public void ABotOfACheckedOutTemplateOpensEditableAndItsTemplatesBotListIsRead()
        {
            using (var browser = Sites.Browser())
            {
                // The paths are relative and resolve against the client's base address. The login
                // reply is not checked.
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                // Eight characters of a new Guid keep the template name from clashing with earlier
                // runs.
                var templateId = (string)JObject.Parse(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element[ContainerId]", "e4e28a10-960c-4078-bec7-6f9a3f93e940" }, { "element[Name]", "Bots " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                })).Result.Content.ReadAsStringAsync().Result)["data"]["id"];
                // The check-out is what makes the bot list answer data-readonly false.
                browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Wait();

                var bot = browser.PostAsync("Templates/GetBot?containerId=" + templateId, new FormUrlEncodedContent(new Dictionary<string, string> { { "model", "{\"Name\":\"Invoicer\"}" } })).Result.Content.ReadAsStringAsync().Result;
                // The template's own id is passed as the versionId.
                var list = browser.GetAsync("Templates/ListBot?versionId=" + templateId).Result.Content.ReadAsStringAsync().Result;

                Assert.Contains("value=\"Invoicer\"", bot);
                Assert.Contains("<label data-scope=\"Required\">Executable By:", bot);
                Assert.Contains("data-tab-type=\"Bot\"", list);
                Assert.Contains("data-readonly=\"false\"", list);
            }
        }
    }
}
