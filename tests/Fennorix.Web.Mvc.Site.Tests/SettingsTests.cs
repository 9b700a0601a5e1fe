using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text;
using Newtonsoft.Json.Linq;
using Xunit;

namespace Fennorix.Web.Mvc.Site.Tests
{
    public class SettingsTests
    {
        private const string UsersRoleId = "8f1c2d3e-0000-4000-8000-000000000005";

        [Fact]
        public void ARoleWithNoBoxTickedOnTheToolSettingsFormIsSavedWithNoOperationAndTheOthersKeepTheirs()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                // held maps each role id to its sorted operation names, so two reads compare
                // regardless of order.
                Func<JArray> read = () => (JArray)JObject.Parse(browser.GetStringAsync("Settings/GetToolSettings").Result)["Data"];
                Func<JArray, Dictionary<string, string[]>> held = list => list.ToDictionary(role => (string)role["Id"],
                    role => role["SecurityOperationsAllowed"].Select(operation => (string)operation["Operation"]).OrderBy(name => name).ToArray());
                JArray roles = read();
                // allowed holds every operation entry of every role; names are their distinct
                // names, numbered o on the form.
                var allowed = roles.SelectMany(role => role["SecurityOperationsAllowed"]).ToList();
                var names = allowed.Select(operation => (string)operation["Operation"]).Distinct().ToList();

                // The form as the page posts it: each role's fields and every operation's, an Index for each ticked box.
                Action<Dictionary<string, string[]>> save = ticked =>
                {
                    var form = new List<KeyValuePair<string, string>>();
                    for (int r = 0; r < roles.Count; r++)
                    {
                        // Every operation's fields are posted for every role, but only ticked ones
                        // get an Index entry. The binder reads only listed indexes, so an unticked
                        // operation is left out of the saved role.
                        string role = "roles[" + r + "].", prefix = role + "SecurityOperationsAllowed";
                        foreach (var key in new[] { "Id", "Name", "Description", "MemberType" })
                            form.Add(new KeyValuePair<string, string>(role + key, (string)roles[r][key] ?? ""));
                        for (int o = 0; o < names.Count; o++)
                        {
                            // ticked must hold every role's id, or the indexer throws.
                            if (ticked[(string)roles[r]["Id"]].Contains(names[o]))
                                form.Add(new KeyValuePair<string, string>(prefix + ".Index", o.ToString()));
                            // Every entry posts the ItemId of the first operation read. allowed[0]
                            // throws if no role holds any operation.
                            form.Add(new KeyValuePair<string, string>(prefix + "[" + o + "].ItemId", (string)allowed[0]["ItemId"]));
                            form.Add(new KeyValuePair<string, string>(prefix + "[" + o + "].Operation", names[o]));
                            form.Add(new KeyValuePair<string, string>(prefix + "[" + o + "].AccessLevel", "Allow"));
                            form.Add(new KeyValuePair<string, string>(prefix + "[" + o + "].ApplyInheritance", "true"));
                        }
                    }
                    Assert.Equal("OK", (string)JObject.Parse(browser.PostAsync("Settings/UpdateToolSettings", new FormUrlEncodedContent(form)).Result.Content.ReadAsStringAsync().Result)["Result"]);
                    // The reread must equal what was ticked for every role, so the roles not
                    // changed kept theirs.
                    Assert.Equal(ticked, held(read()));
                };

                var before = held(roles);
                // Every box of the role Users unticked, then ticked again as they were.
                save(before.ToDictionary(role => role.Key, role => role.Key == UsersRoleId ? new string[0] : role.Value));
                // Saving the first state again gives the Users role its operations back.
                save(before);
            }
        }

        [Fact]
        public void ALinkSavedUnderMyLinksShowsInTheLinksMenu()
        {
            using (var browser = Portal.NewBrowser())
            {
                Portal.LogOn(browser);
                var links = "{\"links\":[{\"Name\":\"Handbook\",\"Description\":\"The handbook\",\"Url\":\"http://127.0.0.1/handbook\",\"Type\":\"Custom\"}]}";
                var saved = JObject.Parse(browser.PostAsync("Settings/ManageMyLinks", new StringContent(links, Encoding.UTF8, "application/json")).Result.Content.ReadAsStringAsync().Result);
                Assert.Equal("OK", (string)saved["Result"]);

                var menu = JObject.Parse(browser.GetStringAsync("Layout/GetLinksMenu").Result);
                Assert.Contains((JArray)menu["items"], i => ((string)i["li"]).Contains(">Handbook</a>") && ((string)i["li"]).Contains("href='http://127.0.0.1/handbook'"));
            }
        }
    }
}
