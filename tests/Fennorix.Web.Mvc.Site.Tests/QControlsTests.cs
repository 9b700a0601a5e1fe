using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class QControlsTests
    {
        [Fact]
        public void ADomainsListItemsAreFilteredByTheSearchText()
        {
            string domain = Database.AddListDomain("Colors " + System.Guid.NewGuid().ToString("N"), ("R", "Red"), ("G", "Green"));
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // Lower-case "gre" must still match "Green", so the filter ignores case; "Red"
                // must drop out.
                var items = JArray.Parse(browser.GetStringAsync("QControls/GetDomainDataSourceData?domainId=" + domain + "&searchText=gre").Result);

                var item = Assert.Single(items);
                Assert.Equal("G", (string)item["value"]);
                Assert.Equal("Green", (string)item["text"]);
            }
        }
    }
}
