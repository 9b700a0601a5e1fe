using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class LayoutTests
    {
        [Fact]
        public void TheViewsMenuLinksTheUsersPersonalViewAndTheTaskCountCountsHisTasks()
        {
            // Guarantees the administrator at least one task, so the task count below is never
            // zero.
            Database.AddTemplateWithATask("Menu template", "Approve the menu");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var view = "{\"Name\":\"Menu view\",\"ListType\":\"MyTasks\",\"IsPersonal\":true,\"PackageId\":\"" + Database.RootPackageId
                    + "\",\"PageSize\":10,\"Columns\":[{\"Id\":\"TaskName\",\"Name\":\"Task\"}]}";
                browser.PostAsync("Views/Edit", new StringContent(view, Encoding.UTF8, "application/json")).Wait();

                var menu = JObject.Parse(browser.GetStringAsync("Layout/GetViewsMenu").Result);
                // The menu writes isPersonal with a capital T.
                Assert.Contains((JArray)menu["items"], i => ((string)i["li"]).Contains("Menu view") && ((string)i["li"]).Contains("/Views/ShowView?viewId=") && ((string)i["li"]).Contains("isPersonal=True"));

                var count = JObject.Parse(browser.GetStringAsync("Layout/GetMyTasksCount").Result);
                // The test checks ">=" rather than an exact count, because other tests add tasks
                // to the same database.
                Assert.True(int.Parse((string)count["myTasksCount"]) >= 1);
            }
        }
    }
}
