/*
 * Drives the process-designer site over HTTP, through the shared Sites host, to check how a
 * template's roles and data read back. Each test opens its own cookie-keeping client and logs in.
 * It then adds a uniquely named template under one fixed container and checks it out, and writes a
 * template JSON into its working copy before reading lists and property panels. Order matters: the
 * lists are read while the template is still checked out, so they show what was just written
 * through UpdateTemplateTemp. Every call goes through Read, so any non-200 answer fails the test
 * with its URL, status and body.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// A template's items as its list and properties panels read them.
    /// </summary>
    public class TemplateItemTests
    {
        /// <summary>
        /// Container id sent as element[ContainerId] when a template is added; every test adds its
        /// template under it.
        /// </summary>
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static string Read(HttpResponseMessage response)
        {
            // The body is read before the status is asserted, so a failing call reports its URL,
            // status and body; a caller only ever gets the body of a 200 OK answer.
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        /// <summary>
        /// A new template of the name under the root, added and checked out; gives its id.
        /// </summary>
        private static string AddCheckedOutTemplate(HttpClient browser, string name)
        {
            // AddTemplate answers with JSON whose data.id is the new template's id; a non-200
            // answer fails in Read before any parsing.
            var templateId = (string)JObject.Parse(Read(browser.PostAsync("Package/AddTemplate", new FormUrlEncodedContent(new Dictionary<string, string>
            {
                { "element[ContainerId]", Root }, { "element[Name]", name }, { "element[Description]", "x" },
                { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
            })).Result))["data"]["id"];
            // The template is checked out here so that the later UpdateTemplateTemp calls and list
            // reads act on its working copy.
            Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
            return templateId;
        }

        /// <summary>
        /// The role list is read before check-in, and the one data item carries only Id and Name,
        /// no Description. After check-in the role panel is posted MemberCount 5, yet 0 is expected
        /// back. So the panel reports the stored role's members rather than echoing the posted
        /// field.
        /// </summary>
        [Fact]
        public void TheRoleListReadsATemplatesWorkingCopyWithADataItemOfNoDescriptionAndTheRolePanelCountsTheStoredRolesMembers()
        {
            using (var browser = Sites.Browser())
            {
                // The login answer is not checked; the client's own cookie container keeps the
                // session it sets for every later call.
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                // Eight hex characters of a new Guid keep template names apart between runs
                // against the same back end.
                var name = "Travel " + Guid.NewGuid().ToString("N").Substring(0, 8);
                var templateId = AddCheckedOutTemplate(browser, name);
                var roleId = Guid.NewGuid().ToString();
                // Built by string concatenation, so the name must hold no JSON-special characters;
                // the generated suffix is hex only.
                var template = "{\"Id\":\"" + templateId + "\",\"Name\":\"" + name + "\",\"Data\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"Days\"}],\"Roles\":[{\"Id\":\"" + roleId + "\",\"Name\":\"Traveller\",\"IsMultiUser\":false}]}";
                Read(browser.PostAsync("Package/UpdateTemplateTemp", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageItem", template }, { "json", template } })).Result);

                // Read before the check-in below, so the single role comes from the working copy
                // just written.
                var roles = JArray.Parse(Read(browser.GetAsync("Templates/TemplateRoleList?templateId=" + templateId).Result));
                Read(browser.GetAsync("Package/CheckInPackageFromTemp?comment=First&packageId=" + templateId).Result);
                // MemberCount 5 is posted on purpose; the assertion below expects 0 for the stored
                // role.
                var role = JObject.Parse(Read(browser.PostAsync("Templates/TemplateRoleProperties", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element.Id", roleId }, { "element.Name", "Traveller" }, { "element.MemberCount", "5" }, { "containerId", templateId }
                })).Result));

                Assert.Equal("Traveller", (string)Assert.Single(roles)["Name"]);
                Assert.Equal("Traveller", (string)role["Name"]);
                Assert.Equal(0, (int)role["MemberCount"]);
            }
        }

        /// <summary>
        /// Data items written into a checked-out template's working copy are listed by
        /// TemplateDataList before any check-in.
        /// </summary>
        [Fact]
        public void TheDataListByIdsReadsTheDataOfThatTemplatesWorkingCopy()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var name = "Expenses " + Guid.NewGuid().ToString("N").Substring(0, 8);
                var templateId = AddCheckedOutTemplate(browser, name);
                var template = "{\"Id\":\"" + templateId + "\",\"Name\":\"" + name + "\",\"Data\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"Amount\"}]}";
                Read(browser.PostAsync("Package/UpdateTemplateTemp", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageItem", template }, { "json", template } })).Result);

                var data = JArray.Parse(Read(browser.GetAsync("Templates/TemplateDataList?templateId=" + templateId).Result));

                Assert.Equal("Amount", (string)Assert.Single(data)["Name"]);
            }
        }

        /// <summary>
        /// A role built by the role panel, put into the working copy, shows in the role list. A
        /// data domain panel opened on a checked-out template allows saving.
        /// </summary>
        [Fact]
        public void ARoleAddedThroughTheRolePanelToACheckedOutTemplateStandsInItsRoleListAndANewDataDomainsPanelOpensEditable()
        {
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
                var name = "Purchase " + Guid.NewGuid().ToString("N").Substring(0, 8);
                var templateId = AddCheckedOutTemplate(browser, name);

                // Both panels are posted with an empty form; only the template id in the query
                // tells them which template they serve.
                var panel = Read(browser.PostAsync("Templates/RolePanel?templateId=" + templateId, new FormUrlEncodedContent(new Dictionary<string, string>())).Result);
                var domainPanel = Read(browser.PostAsync("Templates/DataDomainPanel?templateId=" + templateId, new FormUrlEncodedContent(new Dictionary<string, string>())).Result);
                // The role panel answers with the role as JSON, and that object is placed
                // unchanged into the template's Roles array below.
                var role = JObject.Parse(Read(browser.PostAsync("Templates/TemplateRoleProperties", new FormUrlEncodedContent(new Dictionary<string, string>
                {
                    { "element.Id", Guid.NewGuid().ToString() }, { "element.Name", "Approver" }, { "element.IsMultiUser", "true" }, { "element.Rule", "RoundRobin" }, { "containerId", templateId }
                })).Result));
                // Built as a JObject, so the name and role are escaped by serialization rather
                // than pasted into text.
                var template = new JObject { ["Id"] = templateId, ["Name"] = name, ["Roles"] = new JArray(role) }.ToString();
                Read(browser.PostAsync("Package/UpdateTemplateTemp", new FormUrlEncodedContent(new Dictionary<string, string> { { "packageItem", template }, { "json", template } })).Result);
                var list = Read(browser.GetAsync("Templates/RoleList?templateId=" + templateId).Result);

                // The role panel's HTML names its properties form, and the domain panel opens with
                // saving allowed.
                Assert.Contains("BPSitePropertiesTemplateRole", panel);
                Assert.Contains("data-allow-save=\"true\"", domainPanel);
                Assert.Contains("Approver", list);
            }
        }
    }
}
