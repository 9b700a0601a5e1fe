using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The site's pages as a user reaches them: an item's page, its panels' forms (a new validation and a data domain saved
    /// into the template, the domain kept through check-in), the stage list and an exported package imported into another.
    /// </summary>
    public class DesignerPagesTests
    {
        /// <summary>
        /// The container that every new package and template is added under.
        /// </summary>
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        /// <summary>
        /// This returns the raw response; Read checks its status.
        /// </summary>
        private static HttpResponseMessage Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            return browser.PostAsync(action, new FormUrlEncodedContent(form)).Result;
        }

        private static HttpClient Administrator()
        {
            var browser = Sites.Browser();
            Post(browser, "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });
            return browser;
        }

        /// <summary>
        /// A new item of the container, made by the form its panel posts.
        /// </summary>
        private static string Add(HttpClient browser, string action, string containerId, string name)
        {
            // The container id is sent both bare and inside the element, as the panel's form posts
            // it.
            return (string)JObject.Parse(Read(Post(browser, action, new Dictionary<string, string>
            {
                { "containerId", containerId }, { "element[ContainerId]", containerId }, { "element[Name]", name }
            })))["data"]["id"];
        }

        [Fact]
        public void ATemplatesPageOffersItsOperationsAndItsPanelsPostToTheirSaveActionsWhileAReadOnlyPanelHasNoSave()
        {
            using (var browser = Administrator())
            {
                var main = Read(browser.GetAsync("Home/Index").Result);
                var templateId = Add(browser, "Package/AddTemplate", Root, "Leave " + Guid.NewGuid().ToString("N").Substring(0, 8));
                var page = Read(browser.GetAsync("Home/Index?itemType=Template&name=Leave&itemId=" + templateId).Result);
                var newTemplate = Read(browser.GetAsync("Package/AddTemplate?containerId=" + Root + "&parentName=Root&parentDescription=&createParentPackageDefaultValue=false").Result);
                var dataPanel = Read(Post(browser, "Templates/TemplateDataPanel", new Dictionary<string, string> { { "packageId", templateId } }));
                // After the check-out, the validation panel opens editable, with a save.
                Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
                var editable = Read(Post(browser, "Templates/TemplateValidationPanel", new Dictionary<string, string> { { "packageId", templateId } }));
                // a new validation saved by its panel and put into the working copy as the panel's script does
                var saved = Read(Post(browser, "Templates/TemplateValidationProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "element[Id]", Guid.NewGuid().ToString() }, { "element[ContainerId]", templateId }, { "element[Name]", "Positive" }
                }));
                // and a data domain, by its panel's form, with a control type
                var domain = Read(Post(browser, "Templates/TemplateDataDomainProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "element[Id]", Guid.NewGuid().ToString() }, { "element[ContainerId]", templateId }, { "element[Name]", "Due date" }, { "element[ControlType]", "DatePicker" }
                }));
                // The arrays in the working copy are replaced whole, so they hold only the
                // validation and the domain saved above.
                var template = (JObject)JObject.Parse(Read(browser.GetAsync("Package/GetTemplateTemp?templateId=" + templateId).Result))["data"];
                template["validations"] = new JArray(JObject.Parse(saved));
                template["dataDomains"] = new JArray(JObject.Parse(domain));
                Read(Post(browser, "Package/UpdateTemplateTemp", new Dictionary<string, string> { { "packageItem", new JObject { ["Id"] = templateId }.ToString() }, { "json", template.ToString() } }));
                // The validations are read from the working copy before check-in.
                var validations = Read(browser.GetAsync("Templates/TemplateValidationList?templateId=" + templateId).Result);
                Read(browser.GetAsync("Package/CheckInTemplateFromTemp?comment=Domain&templateId=" + templateId).Result);
                // The domains are read after check-in, which shows the domain was kept through it.
                var domains = Read(browser.GetAsync("Templates/DataDomainList?templateId=" + templateId).Result);

                Assert.Contains("data-root=\"" + Root + "\"", main);
                Assert.Contains("/Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId, page);
                Assert.Contains("action=\"/Package/CheckInTemplateFromTemp\"", page);
                Assert.Contains("/Templates/ListBot?versionId=" + templateId, page);
                Assert.Contains("action=\"/Package/AddTemplate\"", newTemplate);
                Assert.Contains("id=\"save\"", newTemplate);
                Assert.Contains("action=\"/Templates/TemplateDataProperties\"", dataPanel);
                Assert.DoesNotContain("id=\"save\"", dataPanel);
                Assert.Contains("action=\"/Templates/TemplateValidationProperties\"", editable);
                Assert.Contains("id=\"save\"", editable);
                Assert.Equal("Positive", (string)JArray.Parse(validations)[0]["Name"]);
                Assert.Contains("Due date", domains);
                Assert.Contains("DatePicker", domains);
            }
        }

        [Fact]
        public void TheStageListOfALinkShowsTheStagesItsPanelAdded()
        {
            using (var browser = Administrator())
            {
                var templateId = Add(browser, "Package/AddTemplate", Root, "Audit " + Guid.NewGuid().ToString("N").Substring(0, 8));
                Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
                var stage = Guid.NewGuid().ToString();
                Read(Post(browser, "Templates/StageDetailsPanel", new Dictionary<string, string> { { "packageId", templateId } }));
                // The list field carries the same stage as JSON, with the id used for element[Id].
                Read(Post(browser, "Templates/TemplateStageProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "element[Id]", stage }, { "element[Name]", "Inspection" },
                    { "list", new JObject { ["Id"] = stage, ["Name"] = "Inspection" }.ToString() }
                }));

                var list = Read(browser.GetAsync("Templates/StageList?templateId=" + templateId).Result);

                Assert.Contains("data-module=\"stages\"", list);
                Assert.Contains("Inspection", list);
            }
        }

        [Fact]
        public void AnExportedPackageImportsIntoAnotherPackage()
        {
            using (var browser = Administrator())
            {
                // One tag ties the names together, so the imported template can be told apart in
                // the target's tree.
                var tag = Guid.NewGuid().ToString("N").Substring(0, 8);
                var packageId = Add(browser, "Package/AddPackage", Root, "Claims " + tag);
                Add(browser, "Package/AddTemplate", packageId, "Refund " + tag);
                var target = Add(browser, "Package/AddPackage", Root, "Copies " + tag);
                // The export is recursive, so the template inside the package goes with it. It is
                // plain Xml, which matches the downloadFormat the import declares.
                var file = browser.GetAsync("Package/ExportPackageFile?packageFileName=Claims&downloadFormat=Xml&isRecursive=true&gZipCompress=false&packageId=" + packageId).Result;
                Assert.Equal(HttpStatusCode.OK, file.StatusCode);

                var upload = new MultipartFormDataContent
                {
                    { new StringContent(target), "packageId" }, { new StringContent("Xml"), "downloadFormat" },
                    { new StringContent("false"), "fixMissingReferences" }, { new StringContent("false"), "updateParameters" },
                    { new ByteArrayContent(file.Content.ReadAsByteArrayAsync().Result), "packageFile", "Claims.QPKG" }
                };
                var imported = JObject.Parse(Read(browser.PostAsync("Package/ImportPackageFile", upload).Result));
                var tree = Read(browser.GetAsync("QControls/GetPackageTree?parentId=" + target).Result);

                // This action answers Success with a capital S. The whole reply is shown on
                // failure.
                Assert.True((bool)imported["Success"], imported.ToString());
                Assert.Contains("Refund " + tag, tree);
            }
        }
    }
}
