using System;
using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A worklet panel and a template's worklet list are read-only until the user checks the
    /// template out.
    /// </summary>
    public class WorkletTests
    {
        [Fact]
        public void AWorkletOpensReadOnlyUntilTheUserChecksItsTemplateOut()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                // The reply's status is not checked here; a failed add shows as a parse failure or
                // a missing id.
                var templateId = (string)JObject.Parse(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element[ContainerId]", "e4e28a10-960c-4078-bec7-6f9a3f93e940" }, { "element[Name]", "Nightly " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                })).Result.Content.ReadAsStringAsync().Result)["data"]["id"];
                // Only a name is posted, which the panel must echo back.
                var worklet = new FormUrlEncodedContent(new Dictionary<string, string> { { "model", "{\"Name\":\"Export\"}" } });

                var before = browser.PostAsync("Templates/LoadTemplateWorklet?packageId=" + templateId, worklet).Result.Content.ReadAsStringAsync().Result;
                // The check-out's reply is not checked; a failed check-out shows as a read-only
                // panel in the next call.
                browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Wait();
                var after = browser.PostAsync("Templates/LoadTemplateWorklet?packageId=" + templateId, worklet).Result.Content.ReadAsStringAsync().Result;

                Assert.Contains("value=\"Export\"", before);
                Assert.Contains("data-readonly=\"true\"", before);
                Assert.Contains("data-readonly=\"false\"", after);
            }
        }

        [Fact]
        public void TheWorkletListOfATemplateFromTheSolutionTreeIsReadOnlyUntilTheUserChecksItOut()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var templateId = (string)JObject.Parse(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element[ContainerId]", "e4e28a10-960c-4078-bec7-6f9a3f93e940" }, { "element[Name]", "Weekly " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                })).Result.Content.ReadAsStringAsync().Result)["data"]["id"];

                // Loaded twice, before and after check-out, with the same request.
                var before = browser.GetAsync("Templates/LoadPackageFromSolutionTree?packageId=" + templateId).Result.Content.ReadAsStringAsync().Result;
                browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Wait();
                var after = browser.GetAsync("Templates/LoadPackageFromSolutionTree?packageId=" + templateId).Result.Content.ReadAsStringAsync().Result;

                Assert.Contains("data-readonly=\"true\"", before);
                Assert.Contains("data-readonly=\"false\"", after);
            }
        }
    }
}
