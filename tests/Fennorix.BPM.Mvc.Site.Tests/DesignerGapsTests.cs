/*
 * Tests drive the BPM site with relative paths, using a client that Administrator logs in first,
 * and one test also seeds template patterns straight into the PostgreSQL database. Read asserts a
 * 200 response and returns its body, and Post parses that body as a JSON object, so a failed call
 * stops a test with its address, status and body. Every template these tests create goes under the
 * Root container.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Newtonsoft.Json.Linq;
using Npgsql;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// The templates gallery, the check-in of a BPMN version and an AI-generated template, through
    /// the site and the Backend API beside it.
    /// </summary>
    public class DesignerGapsTests
    {
        /// <summary>
        /// The container under which templates are created and whose package tree is read back.
        /// </summary>
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static HttpClient Administrator()
        {
            var browser = Sites.Browser();
            // The path is relative, so the client from Sites.Browser must carry the site's base
            // address. The login's result is not checked here; a failed login shows up in the next
            // Read.
            browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
            return browser;
        }

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            // The failure message gathers address, status and body, so a wrong response is
            // explained without a debugger.
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        private static JObject Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            // JObject.Parse throws if the body is not a JSON object, which also fails the test.
            return JObject.Parse(Read(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result));
        }

        [Fact]
        public void TheGalleryShowsTheTemplatePatternsButTheSamples()
        {
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Username=fennorix;Password=fennorix;Database=fennorix"))
            {
                connection.Open();
                // The two patterns have fixed ids, and ON CONFLICT DO NOTHING lets the insert run
                // again on later runs without an error. One is in 'Finance' and the other in
                // 'Sample', the category the gallery must leave out.
                new NpgsqlCommand("INSERT INTO template_pattern (id, name, is_bpmn, category, visibility_order) VALUES (@file, 'Invoice approval', true, 'Finance', 1), (@sample, 'Sample trip', true, 'Sample', 2) ON CONFLICT DO NOTHING", connection)
                {
                    Parameters = { new NpgsqlParameter("file", new Guid("5a7e0000-0000-4000-8000-0000000000a1")), new NpgsqlParameter("sample", new Guid("5a7e0000-0000-4000-8000-0000000000a2")) }
                }.ExecuteNonQuery();
            }
            using (var browser = Administrator())
            {
                var gallery = Read(browser.GetAsync("TemplatesGallery/GetTemplatesGallery").Result);

                // The shown pattern must carry its category in a data-category attribute directly
                // before its name.
                Assert.Contains("data-category=\"Finance\">Invoice approval", gallery);
                Assert.DoesNotContain("Sample trip", gallery);
            }
        }

        [Fact]
        public void ADraftBpmnVersionIsCheckedIn()
        {
            using (var browser = Administrator())
            {
                // The keys use the element[...] form binding, and the name gets 8 hex characters
                // of a Guid so that each run makes a new template.
                var template = Post(browser, "Package/AddTemplate", new Dictionary<string, string>
                {
                    { "element[ContainerId]", Root }, { "element[Name]", "Claims " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[Description]", "x" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }, { "element[CreateParentPackage]", "false" }
                });
                // The new version hangs under the template, using the id that AddTemplate
                // returned.
                var version = Post(browser, "Package/AddTemplateVersion", new Dictionary<string, string>
                {
                    { "element[ContainerId]", (string)template["data"]["id"] }, { "element[Name]", "Second" }, { "element[Description]", "y" },
                    { "element[TemplatePatternId]", Guid.Empty.ToString() }, { "element[TemplateVersionPatternId]", Guid.Empty.ToString() }, { "element[IsBpmn]", "true" }
                });
                var versionId = (string)version["data"]["id"];
                // The version is described as a draft with a comment, and the same JSON is posted
                // under both "packageItem" and "json".
                var json = "{\"Id\":\"" + versionId + "\",\"ContainerId\":\"" + template["data"]["id"] + "\",\"Name\":\"Second\",\"IsBpmn\":true,\"IsDraft\":true,\"Comment\":\"Drawn\"}";
                var checkedIn = Post(browser, "Package/CheckInTemplateVersion", new Dictionary<string, string> { { "packageItem", json }, { "json", json } });

                Assert.Equal(versionId, (string)checkedIn["data"]["id"]);
                // After the check-in the version keeps its id and is no longer checked out.
                Assert.Equal("NotCheckedOut", (string)checkedIn["data"]["checkoutStatus"]);
            }
        }

        [Fact]
        public void AnAIGeneratedTemplateIsCreatedWithItsDataAndFoundAmongTheTemplates()
        {
            using (var browser = Administrator())
            {
                var name = "Onboarding " + Guid.NewGuid().ToString("N").Substring(0, 8);
                // The model gets fresh ids for the template, its one data item and its one role.
                var model = "{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"" + name + "\",\"Description\":\"AI\",\"Data\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"StartDate\"}],\"Roles\":[{\"Id\":\"" + Guid.NewGuid() + "\",\"Name\":\"Mentor\"}]}";
                var created = Post(browser, "AITemplateGenerator/CreateTemplate", new Dictionary<string, string>
                {
                    { "template[TemplateModel]", model }, { "template[ContainerId]", Root }, { "template[CreateParentPackage]", "false" }
                });
                // The new template must appear in Root's package tree under its name.
                var tree = Read(browser.GetAsync("QControls/GetPackageTree?parentId=" + Root).Result);
                var data = JArray.Parse(Read(browser.GetAsync("Templates/TemplateDataList?templateId=" + (string)created["data"]["id"]).Result));

                Assert.Equal(name, (string)created["data"]["name"]);
                Assert.Contains(name, tree);
                // Assert.Single fails unless the template has exactly one data item, and returns
                // that item for the name check.
                Assert.Equal("StartDate", (string)Assert.Single(data)["Name"]);
            }
        }
    }
}
