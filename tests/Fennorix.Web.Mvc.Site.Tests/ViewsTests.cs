using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class ViewsTests
    {
        private const string RootPackageId = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        [Fact]
        public void APersonalMyTasksViewListsTheUsersTasks()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var view = "{\"Name\":\"Tasks of mine\",\"ListType\":\"MyTasks\",\"IsPersonal\":true,\"PackageId\":\"" + RootPackageId
                    + "\",\"PageSize\":10,\"Columns\":[{\"Id\":\"TaskName\",\"Name\":\"Task\"},{\"Id\":\"FlowName\",\"Name\":\"Flow\"}]}";
                var saved = JObject.Parse(browser.PostAsync("Views/Edit", new StringContent(view, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                Assert.Equal("OK", (string)saved["Result"]);

                var views = JObject.Parse(browser.GetStringAsync("Views/GetAll?packageId=" + RootPackageId).Result);
                var mine = (JObject)((JArray)views["Data"]).First(v => (string)v["Name"] == "Tasks of mine");

                var data = browser.GetAsync("Views/GetViewData?ViewId=" + mine["ListId"] + "&IsPersonal=true&Limit=10").Result;
                Assert.Equal(HttpStatusCode.OK, data.StatusCode);
                var list = JObject.Parse(data.Content.ReadAsStringAsync().Result);
                Assert.Equal("OK", (string)list["Result"]);
                Assert.Equal(((JArray)list["Rows"]).Count, (int)list["Total"]);
            }
        }
    }
}
