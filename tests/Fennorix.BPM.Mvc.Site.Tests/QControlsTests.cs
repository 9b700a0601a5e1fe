using System.Collections.Generic;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class QControlsTests
    {
        private static JToken RunCode(HttpClient browser, string sourceCode)
        {
            string model = new JObject { ["SourceCode"] = sourceCode, ["Language"] = "CSharp", ["IsEvaluationScript"] = true, ["IsTest"] = true,
                ["SelectableItems"] = new JObject { ["DataModels"] = new JArray("Amount") } }.ToString();
            var reply = browser.PostAsync("QControls/RunCode", new FormUrlEncodedContent(new Dictionary<string, string> { { "runCodeModel", model } })).Result;
            return JObject.Parse(reply.Content.ReadAsStringAsync().Result)["data"];
        }

        [Fact]
        public void AnEvaluationScriptOverTheDataItemsCompilesAndRunsAndAFaultyOneListsItsError()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();

                var run = RunCode(browser, "return GetParameterData(\"Amount\").Value == null;");
                Assert.True((bool)run["success"]);
                Assert.Equal("True", (string)run["output"]);

                var faulty = RunCode(browser, "return Amount;");
                Assert.False((bool)faulty["success"]);
                Assert.Contains("Amount", (string)faulty["errorList"][0]["message"]);
            }
        }
    }
}
