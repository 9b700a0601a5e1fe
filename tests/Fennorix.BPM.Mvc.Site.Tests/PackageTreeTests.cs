using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The package tree's panels as the designer page calls them, through the Backend API's WebSite operations.
    /// </summary>
    public class PackageTreeTests
    {
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static HttpClient Administrator()
        {
            var browser = Sites.Browser();
            browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "UserName", "administrator" },
                { "Password", "Fennorix.2026" }
            })).Wait();
            return browser;
        }

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        [Fact]
        public void ATemplateCreatedFromItsPanelIsCheckedOutGivenADataItemAndARoleCheckedInFoundExportedAndDeleted()
        {
            using (var browser = Administrator())
            {
                var panel = browser.GetAsync("Package/AddTemplate?containerId=" + Root + "&parentName=Root&parentDescription=x&createParentPackageDefaultValue=false").Result;
                var name = "Purchase " + Guid.NewGuid().ToString("N").Substring(0, 8);
                var created = JObject.Parse(Read(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root },
                    { "element[Name]", name },
                    { "element[Description]", "Purchase requests" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() },
                    { "element[IsBpmn]", "false" },
                    { "element[CreateParentPackage]", "false" }
                })).Result));
                var templateId = (string)created["data"]["id"];

                var checkedOut = JObject.Parse(Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result));
                var workingCopy = JObject.Parse(Read(browser.GetAsync("Package/GetTemplateTemp?templateId=" + templateId).Result));
                var template = "{\"Id\":\"" + templateId + "\",\"Name\":\"" + name + "\",\"Data\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"RequestedAmount\",\"Label\":\"Amount\"}],\"Roles\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"Approver\",\"IsMultiUser\":true}]}";
                var saved = JObject.Parse(Read(browser.PostAsync("Package/UpdateTemplateTemp", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageItem", template }, { "json", template } })).Result));
                var checkedIn = JObject.Parse(Read(browser.GetAsync("Package/CheckInPackageFromTemp?comment=First&packageId=" + templateId).Result));
                var found = JObject.Parse(Read(browser.PostAsync("Package/FindItemsGeneralSearch", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "name", "RequestedAmount" }, { "itemTypes", "ApplicationData" }, { "itemLocation", "SinglePackage" }, { "packageId", templateId }
                })).Result));
                var export = Read(browser.GetAsync("Package/ExportPackageFile?packageFileName=purchase&downloadFormat=Xml&isRecursive=false&gZipCompress=false&packageId=" + templateId).Result);
                var item = "{\"Id\":\"" + templateId + "\"}";
                var deleted = JObject.Parse(Read(browser.PostAsync("Package/DeletePackage", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageItem", item }, { "json", item } })).Result));

                Assert.Equal(HttpStatusCode.OK, panel.StatusCode);
                Assert.Equal("OK", (string)saved["result"]);
                Assert.Contains("<Name>" + name + "</Name>", export);
                Assert.Contains("<Name>RequestedAmount</Name>", export);
                Assert.Contains("<Name>Approver</Name>", export);
                Assert.Equal("CheckedOut", (string)checkedOut["data"]["checkoutStatus"]);
                Assert.Equal(name, (string)workingCopy["data"]["name"]);
                Assert.Equal("CheckedOut", (string)workingCopy["data"]["checkoutStatus"]);
                Assert.Equal("RequestedAmount", (string)Assert.Single(found["data"])["name"]);
                Assert.Equal("NotCheckedOut", (string)checkedIn["data"]["checkoutStatus"]);
                Assert.Equal("OK", (string)deleted["result"]);
            }
        }

        [Fact]
        public void TheDataPanelOfACheckedOutTemplateIsEditableAndItsStagesTabReadsItsWorkingCopy()
        {
            using (var browser = Administrator())
            {
                var created = JObject.Parse(Read(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Leave " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "Leave requests" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
                })).Result));
                var templateId = (string)created["data"]["id"];
                var item = "{\"Id\":\"" + Guid.NewGuid() + "\",\"ContainerId\":\"" + templateId + "\",\"Name\":\"Days\",\"Description\":\"Days asked\"}";

                var before = Read(browser.PostAsync("Templates/TemplateDataPanel", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageId", templateId }, { "model", item } })).Result);
                Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
                var panel = Read(browser.PostAsync("Templates/TemplateDataPanel", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageId", templateId }, { "model", item } })).Result);
                var tab = Read(browser.PostAsync("Templates/StageListTab", new FormUrlEncodedContent(new Dictionary<string, string> { { "tempTemplateId", templateId } })).Result);

                Assert.Contains("data-allow-save=\"false\"", before);
                Assert.Contains("data-allow-save=\"true\"", panel);
                Assert.Contains("value=\"Days asked\"", panel);
                Assert.Contains("data-tab-type=\"Stage\" data-container=\"" + templateId + "\"", tab);
            }
        }
    }
}
