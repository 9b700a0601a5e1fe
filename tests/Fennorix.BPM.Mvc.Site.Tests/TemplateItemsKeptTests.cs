using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    /// <summary>
    /// What a template's panels save is kept as the designer posts its working copy back: a data item's domain, a domain of no
    /// name, stages with their times through check-in, the check-in's comment, an event handler's type and order; and what a
    /// list's row opens in its panel reads back as saved, under its template.
    /// </summary>
    public class TemplateItemsKeptTests
    {
        private const string Root = "e4e28a10-960c-4078-bec7-6f9a3f93e940";

        private static string Read(HttpResponseMessage response)
        {
            var body = response.Content.ReadAsStringAsync().Result;
            Assert.True(response.StatusCode == HttpStatusCode.OK, response.RequestMessage.RequestUri + " " + response.StatusCode + " " + body);
            return body;
        }

        /// <summary>
        /// Posts a form and returns the body, failing on any status but 200.
        /// </summary>
        private static string Post(HttpClient browser, string action, Dictionary<string, string> form)
        {
            return Read(browser.PostAsync(action, new FormUrlEncodedContent(form)).Result);
        }

        /// <summary>
        /// A new template, checked out by the administrator.
        /// </summary>
        private static string CheckedOutTemplate(HttpClient browser)
        {
            // The log-on's reply is not checked; a failed log-on first shows at AddTemplate's
            // Read.
            browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } })).Wait();
            var templateId = (string)JObject.Parse(Post(browser, "Package/AddTemplate", new Dictionary<string, string>
            {
                { "element[ContainerId]", Root }, { "element[Name]", "Kept " + Guid.NewGuid().ToString("N").Substring(0, 8) }, { "element[TemplatePatternId]", Guid.Empty.ToString() },
                { "element[IsBpmn]", "false" }, { "element[CreateParentPackage]", "false" }
            }))["data"]["id"];
            Read(browser.GetAsync("Package/CheckOutPackage?compatibleMode=false&packageId=" + templateId).Result);
            return templateId;
        }

        private static void UpdateTemplateTemp(HttpClient browser, string templateId, JObject template)
        {
            // packageItem carries only the template's Id; the whole template goes in json.
            Post(browser, "Package/UpdateTemplateTemp", new Dictionary<string, string> { { "packageItem", new JObject { ["Id"] = templateId }.ToString() }, { "json", template.ToString() } });
        }

        /// <summary>
        /// The item a list's row holds, as its Open button posts it to the item's panel.
        /// </summary>
        private static string RowModel(string list, string text)
        {
            // Singleline lets ".*?" run across lines, and the lazy match stops each row at its own
            // "</tr>". First throws when no row holds the text.
            var row = Regex.Matches(list, "<tr data-id.*?</tr>", RegexOptions.Singleline).Cast<Match>().First(m => m.Value.Contains(text)).Value;
            // Decoding turns entities such as "&quot;" back into the JSON the Open button posts; a
            // row with no model input yields an empty string.
            return WebUtility.HtmlDecode(Regex.Match(row, "name=\"model\" value=\"([^\"]*)\"").Groups[1].Value);
        }

        [Fact]
        public void ADomainSavedWithTheDataTypeItsPanelOffersReopensWithIt()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                // Opened before any domain exists, so the data type list must already preselect
                // System.String.
                var panel = Post(browser, "Templates/DataDomainPanel?templateId=" + templateId, new Dictionary<string, string>());
                var domain = JObject.Parse(Post(browser, "Templates/TemplateDataDomainProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "element[Id]", Guid.NewGuid().ToString() }, { "element[ContainerId]", templateId }, { "element[Name]", "Plain words" }, { "element[DataType]", "System.String" }
                }));
                UpdateTemplateTemp(browser, templateId, new JObject { ["Id"] = templateId, ["DataDomains"] = new JArray(domain) });
                var list = Read(browser.GetAsync("Templates/DataDomainList?templateId=" + templateId).Result);
                // Reopens the domain with the model its list row holds, as the Open button does.
                var reopened = Post(browser, "Templates/DataDomainPanel?templateId=" + templateId, new Dictionary<string, string> { { "model", RowModel(list, "Plain words") } });

                Assert.Contains("<option value=\"System.String\" selected=\"selected\">System.String</option>", panel);
                Assert.Contains("<option value=\"System.String\" selected=\"selected\">System.String</option>", reopened);
                Assert.Contains("value=\"Plain words\"", reopened);
            }
        }

        [Fact]
        public void ADataItemAndARoleOfNoNameLeaveTheListsAndAddDataWorking()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                // Both items have a label and no name; the lists must still render and the data
                // panel must still offer save.
                UpdateTemplateTemp(browser, templateId, new JObject
                {
                    ["Id"] = templateId,
                    ["Data"] = new JArray(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Label"] = "Nameless" }),
                    ["Roles"] = new JArray(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Label"] = "No name" })
                });

                Assert.Contains("data-module=\"data\"", Read(browser.GetAsync("Templates/DataList?templateId=" + templateId).Result));
                Assert.Contains("data-module=\"roles\"", Read(browser.GetAsync("Templates/RoleList?templateId=" + templateId).Result));
                Assert.Contains("data-module=\"dataDomains\"", Read(browser.GetAsync("Templates/DataDomainList?templateId=" + templateId).Result));
                Assert.Contains("id=\"save\"", Post(browser, "Templates/TemplateDataPanel", new Dictionary<string, string> { { "packageId", templateId } }));
            }
        }

        [Fact]
        public void AStageSavedWithNoMaximumTimeOpensFromItsListUnderItsTemplateWithTheTimeBlank()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                var stage = Guid.NewGuid().ToString();
                // the panel's script posts no time for a blank number
                Post(browser, "Templates/TemplateStageProperties", new Dictionary<string, string>
                {
                    { "containerId", templateId }, { "element[Id]", stage }, { "element[Name]", "Review" },
                    { "list", new JObject { ["Id"] = stage, ["Name"] = "Review", ["ExpectedTime"] = new JObject { ["TimeUnits"] = "Hour", ["TimeSpanTicks"] = TimeSpan.FromHours(4).Ticks } }.ToString() }
                });
                var list = Read(browser.GetAsync("Templates/StageList?templateId=" + templateId).Result);
                var panel = Post(browser, "Templates/StageDetailsPanel", new Dictionary<string, string> { { "packageId", templateId }, { "model", RowModel(list, "Review") } });

                // The panel must place the stage under its template.
                Assert.Contains("name=\"element[ContainerId]\" value=\"" + templateId + "\"", panel);
                // The expected time shows in its unit, 4 hours, not in ticks.
                Assert.Matches("<input [^>]*name=\"element\\[ExpectedTime\\]\" data-time=\"number\"[^>]* value=\"4\"", panel);
                // The maximum time input must carry no value attribute.
                Assert.Matches("<input [^>]*name=\"element\\[MaximumTime\\]\" data-time=\"number\" data-info-type=\"Relative\" />", panel);
            }
        }

        [Fact]
        public void ADataItemKeepsTheDomainChosenFromThePanelsListWhenTheWorkingCopyIsSavedAgainAndADomainOfNoNameLeavesTheListsWorking()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                var domainId = Guid.NewGuid().ToString();
                UpdateTemplateTemp(browser, templateId, new JObject
                {
                    ["Id"] = templateId,
                    ["DataDomains"] = new JArray(new JObject { ["Id"] = domainId, ["Name"] = "Currency" }, new JObject { ["Id"] = Guid.NewGuid().ToString() }),
                    ["Data"] = new JArray(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Name"] = "Amount", ["DataDomainId"] = domainId, ["Label"] = "Sum" })
                });
                // Read before the copy is saved again, so the domain is listed as an option and
                // none is selected.
                var panel = Post(browser, "Templates/TemplateDataPanel", new Dictionary<string, string> { { "packageId", templateId } });
                // the working copy posted back as read, with another item, as the panels' save does
                var template = (JObject)JObject.Parse(Read(browser.GetAsync("Package/GetTemplateTemp?templateId=" + templateId).Result))["data"];
                ((JArray)template["roles"]).Add(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Name"] = "Approver" });
                UpdateTemplateTemp(browser, templateId, template);
                // The data list is read after check-in, so the domain must survive both the second
                // save and the check-in.
                Read(browser.GetAsync("Package/CheckInTemplateFromTemp?comment=First&templateId=" + templateId).Result);
                var data = Read(browser.GetAsync("Templates/DataList?templateId=" + templateId).Result);
                var domains = Read(browser.GetAsync("Templates/DataDomainList?templateId=" + templateId).Result);

                Assert.Contains("<option value=\"" + domainId + "\">Currency</option>", panel);
                // The data list shows the domain's name, not its id.
                Assert.Contains("<td>Currency</td>", data);
                Assert.Contains("Sum", data);
                Assert.Contains("Currency", domains);
            }
        }

        [Fact]
        public void AStageAddedWithItsExpectedTimeIsKeptThroughTheCheckInWhichLogsItsComment()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                // Each stage is posted on its own, as the panel saves one stage at a time.
                foreach (var name in new[] { "Review", "Approval" })
                {
                    var stage = Guid.NewGuid().ToString();
                    Post(browser, "Templates/TemplateStageProperties", new Dictionary<string, string>
                    {
                        { "containerId", templateId }, { "element[Id]", stage }, { "element[Name]", name },
                        { "list", new JObject { ["Id"] = stage, ["Name"] = name, ["ExpectedTime"] = new JObject { ["TimeUnits"] = "Hour", ["TimeSpanTicks"] = TimeSpan.FromHours(4).Ticks } }.ToString() }
                    });
                }
                // The working copy is read and posted back unchanged before check-in, as the
                // designer does.
                var template = (JObject)JObject.Parse(Read(browser.GetAsync("Package/GetTemplateTemp?templateId=" + templateId).Result))["data"];
                UpdateTemplateTemp(browser, templateId, template);
                // "+" in the query decodes to a space, so the history must hold "Stages set".
                Read(browser.GetAsync("Package/CheckInTemplateFromTemp?comment=Stages+set&templateId=" + templateId).Result);
                var stages = Read(browser.GetAsync("Templates/StageList?templateId=" + templateId).Result);
                var history = Post(browser, "Package/GetPackageHistory", new Dictionary<string, string> { { "packageId", templateId }, { "packageName", "Kept" } });

                Assert.Contains("Review", stages);
                Assert.Contains("Approval", stages);
                // The list carries the raw ticks, 144000000000 for four hours.
                Assert.Contains(TimeSpan.FromHours(4).Ticks.ToString(), stages);
                Assert.Contains("Stages set", history);
            }
        }

        [Fact]
        public void AnEventHandlerKeepsItsTypeAndOrder()
        {
            using (var browser = Sites.Browser())
            {
                var templateId = CheckedOutTemplate(browser);
                UpdateTemplateTemp(browser, templateId, new JObject
                {
                    ["Id"] = templateId,
                    ["EventHandlers"] = new JArray(new JObject { ["Id"] = Guid.NewGuid().ToString(), ["Name"] = "Notify", ["HandlerType"] = "Asynchronous", ["Order"] = 3 })
                });
                var handler = JArray.Parse(Read(browser.GetAsync("Templates/TemplateEventHandlerList?templateId=" + templateId).Result))[0];
                // and opened from its list's row in its panel
                var list = Post(browser, "Templates/TemplateEventHandlerListTab", new Dictionary<string, string> { { "packageId", templateId } });
                // Opens the handler from its row, so the panel must show the stored order.
                var panel = Post(browser, "Templates/TemplateEventHandlerPanel", new Dictionary<string, string> { { "packageId", templateId }, { "model", RowModel(list, "Notify") } });

                Assert.Equal(5, (int)handler["HandlerType"]);
                Assert.Equal(3, (int)handler["Order"]);
                Assert.Contains("name=\"element[Order]\" value=\"3\"", panel);
            }
        }
    }
}
