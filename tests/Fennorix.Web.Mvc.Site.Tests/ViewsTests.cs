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
        [Fact]
        public void APersonalMyTasksViewListsTheUsersTasks()
        {
            Database.AddTemplateWithATask("Views template", "Approve the views");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // Posted as JSON, unlike the form post in PortalPagesTests.
                var view = "{\"Name\":\"Tasks of mine\",\"ListType\":\"MyTasks\",\"IsPersonal\":true,\"PackageId\":\"" + Database.RootPackageId
                    + "\",\"PageSize\":10,\"Columns\":[{\"Id\":\"TaskName\",\"Name\":\"Task\"},{\"Id\":\"FlowName\",\"Name\":\"Flow\"}]}";
                var saved = JObject.Parse(browser.PostAsync("Views/Edit", new StringContent(view, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                Assert.Equal("OK", (string)saved["Result"]);

                var views = JObject.Parse(browser.GetStringAsync("Views/GetAll?packageId=" + Database.RootPackageId).Result);
                // The name is fixed, so First takes the earliest if earlier runs left views of the
                // same name.
                var mine = ((JArray)views["Data"]).First(v => (string)v["Name"] == "Tasks of mine");

                // The ListId that GetAll returns is the id that GetViewData takes as ViewId.
                var data = browser.GetAsync("Views/GetViewData?ViewId=" + mine["ListId"] + "&IsPersonal=true&Limit=10").Result;
                Assert.Equal(HttpStatusCode.OK, data.StatusCode);
                var rows = (JArray)JObject.Parse(data.Content.ReadAsStringAsync().Result)["Rows"];
                // The row must carry the task added above and the name of its flow.
                Assert.Contains(rows, r => (string)r["TaskName"] == "Approve the views" && (string)r["FlowName"] == "A flow");
            }
        }
    }
}
