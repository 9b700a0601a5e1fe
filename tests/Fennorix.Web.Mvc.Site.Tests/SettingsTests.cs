using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void ALinkSavedUnderMyLinksShowsInTheLinksMenu()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var links = "{\"links\":[{\"Name\":\"Handbook\",\"Description\":\"The handbook\",\"Url\":\"http://127.0.0.1/handbook\",\"Type\":\"Custom\"}]}";
                var saved = JObject.Parse(browser.PostAsync("Settings/ManageMyLinks", new StringContent(links, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                Assert.Equal("OK", (string)saved["Result"]);

                var menu = JObject.Parse(browser.GetStringAsync("Layout/GetLinksMenu").Result);
                Assert.Contains((JArray)menu["items"], i => ((string)i["li"]).Contains(">Handbook</a>") && ((string)i["li"]).Contains("href='http://127.0.0.1/handbook'"));
            }
        }
    }
}
