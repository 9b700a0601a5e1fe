using System;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class KpiTests
    {
        [Fact]
        public void AStoredKpiCountsTheProductionVersions()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                string name = "Versions " + Guid.NewGuid().ToString("N");
                // The name is unique because GetAll returns every KPI of the package.
                var kpi = "{\"Name\":\"" + name + "\",\"KpiType\":\"TemplatesVersions\",\"PackageId\":\"" + Database.RootPackageId + "\",\"Formula\":{\"Operation\":\"Count\"}}";
                Assert.Equal("OK", (string)Post(browser, "Kpi/Edit", kpi)["Result"]);
                var kpis = JObject.Parse(browser.GetStringAsync("Kpi/GetAll?packageId=" + Database.RootPackageId).Result);
                var stored = ((JArray)kpis["Data"]).First(k => (string)k["Name"] == name);
                string request = "{\"KpiId\":\"" + stored["Id"] + "\",\"IsPersonal\":false}";

                decimal before = (decimal)Post(browser, "Kpi/GetData", request)["data"]["value"];
                // The template name is fixed. Only the count matters, and it rises by one for each
                // template added.
                Database.AddTemplateWithATask("Counted template", "Counted task");
                decimal after = (decimal)Post(browser, "Kpi/GetData", request)["data"]["value"];

                // One new template brings one new production version.
                Assert.Equal(before + 1, after);
            }
        }

        private static JObject Post(HttpClient browser, string url, string json)
        {
            return JObject.Parse(browser.PostAsync(url, new StringContent(json, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
        }
    }
}
