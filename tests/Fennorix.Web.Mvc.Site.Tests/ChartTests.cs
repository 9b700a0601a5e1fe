using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class ChartTests
    {
        [Fact]
        public void AChartOfTheTemplatesCountsTheirProductionVersions()
        {
            // The unique name lets the template be found among those other tests add to the shared
            // database.
            string template = "Charted template " + System.Guid.NewGuid().ToString("N");
            Database.AddTemplateWithATask(template, "Chart task");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var request = "{\"Chart\":{\"ChartType\":\"TaskTypeSummary\",\"PackageId\":\"" + Database.RootPackageId + "\",\"Aggregation\":\"Count\","
                    + "\"GraphicType\":\"ClusteredColumn\",\"Measure\":{\"Id\":\"TemplateVersionId\",\"Name\":\"Versions\"},\"Dimensions\":[{\"Id\":\"TemplateName\",\"Name\":\"Template\"}]}}";
                var reply = JObject.Parse(browser.PostAsync("Chart/GetData", new StringContent(request, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);

                Assert.Equal("OK", (string)reply["result"]);
                // One measure gives a single trace. The new template is found by its x label, not
                // by position, because other templates share the axis.
                var trace = (JObject)((JArray)reply["data"]["data"]).Single();
                int index = ((JArray)trace["x"]).Select(x => (string)x).ToList().IndexOf(template);
                // Its one production version is counted; y values come back as strings.
                Assert.Equal("1", (string)trace["y"][index]);
            }
        }

        /// <summary>
        /// The chart is saved as a Pie; its edit page reads the Pie back (stored under the message's own name of the type).
        /// </summary>
        [Fact]
        public void AChartSavedInTheEditorIsListedInItsPackageWithItsGraphicType()
        {
            // Unique, because the package listing is searched by name.
            string name = "Versions " + System.Guid.NewGuid().ToString("N");
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var chart = "{\"Name\":\"" + name + "\",\"ChartType\":\"TaskTypeSummary\",\"PackageId\":\"" + Database.RootPackageId + "\",\"Aggregation\":\"Distinct\",\"GraphicType\":\"Pie\","
                    + "\"Measure\":{\"Id\":\"TemplateVersionId\",\"Name\":\"Versions\"},\"Dimensions\":[{\"Id\":\"TemplateName\",\"Name\":\"Template\"}],\"Columns\":[{\"Id\":\"TemplateName\"},{\"Id\":\"TemplateVersionId\"}]}";
                var saved = JObject.Parse(browser.PostAsync("Chart/Edit", new StringContent(chart, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                // The saved chart's id comes from the package listing, found by name, because only
                // the Result field of the Edit reply is checked.
                var listed = ((JArray)JObject.Parse(browser.GetStringAsync("Chart/GetAll?packageId=" + Database.RootPackageId).Result)["Data"]).Single(c => (string)c["Name"] == name);

                // Edit replies with "Result", while GetData replies with lower-case "result".
                Assert.Equal("OK", (string)saved["Result"]);
                Assert.Contains("<option selected=\"selected\">Pie</option>", browser.GetStringAsync("Chart/Edit?isPersonal=false&chartId=" + listed["Id"]).Result);
            }
        }
    }
}
