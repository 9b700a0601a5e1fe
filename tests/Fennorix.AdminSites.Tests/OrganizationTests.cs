/*
 * Tests drive the organization admin site over HTTP, each logging in with one client and then
 * using that same client for every call, so the login must carry over to later requests. Each test
 * builds its own nodes, roles, users or calendars with a fresh 32-hex-digit Guid in the name, so
 * its checks match only the items this run made. CreateNode, Import and Post block on each
 * response with Result, which keeps a test's steps in order. Checks are substring or regex matches
 * on the returned JSON or HTML, so they depend on the exact text the site writes out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The organization admin site changes the organization through the Backend API's GARVAVIK
    /// operations, as its OrganizationNode controller calls them.
    /// </summary>
    public class OrganizationTests
    {
        [Fact]
        public void ANodeCreatedUnderTheRootAndMovedIsReadInTheOrganizationTree()
        {
            var url = Sites.OrganizationUrl;
            var name = "Sales " + Guid.NewGuid().ToString("N");
            using (var browser = Sites.Browser())
            {
                // The login is the only step whose status is asserted; the other tests post the
                // same form and let later assertions fail if it didn't take.
                Assert.Equal(HttpStatusCode.Redirect, Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } }).StatusCode);

                var created = CreateNode(browser, url, name);
                var tree = browser.GetStringAsync(url + "OrganizationNode/GetOrganizationTree").Result;
                // The tree is matched as compact JSON text, with no space after the colon, so a
                // change in how the site serializes names breaks this check.
                Assert.Contains("\"Name\":\"" + name + "\"", tree);

                var destination = CreateNode(browser, url, "Regions " + Guid.NewGuid().ToString("N"));
                // Both nodes were made under the same parent, so the move puts one sibling under
                // the other.
                var moved = Post(browser, url + "OrganizationNode/Move", new Dictionary<string, string> { { "nodeId", created }, { "destinationNodeId", destination } }).Content.ReadAsStringAsync().Result;
                Assert.Contains("\"result\":\"OK\"", moved);
                // The node's name must appear in the destination's own subtree, which shows its
                // parent changed.
                Assert.Contains("\"Name\":\"" + name + "\"", browser.GetStringAsync(url + "OrganizationNode/GetOrganizationNodeTree?nodeId=" + destination).Result);
            }
        }

        [Fact]
        public void AUserOfAnImportedOrganizationFileIsAMemberOfTheNodeImportedInto()
        {
            var url = Sites.OrganizationUrl;
            var name = "Ulla " + Guid.NewGuid().ToString("N");
            using (var browser = Sites.Browser())
            {
                Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });
                var node = CreateNode(browser, url, "Imports " + Guid.NewGuid().ToString("N"));
                // The file holds one enabled user under the node, and the login name is the name
                // with its space turned into a dot, e.g. "Sales 3fa2…" becomes "Sales.3fa2…".
                Import(browser, url, node, "{\"Node\":{\"Users\":[{\"Name\":\"" + name + "\",\"LoginName\":\"" + name.Replace(' ', '.') + "\",\"Enabled\":true}]}}");

                Assert.Contains("\"Name\":\"" + name + "\"", browser.GetStringAsync(url + "OrganizationNode/GetMembers?nodeId=" + node).Result);
            }
        }

        [Fact]
        public void AUserCreatedInANodeAndMovedIsAMemberOfTheOtherNode()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = Sites.Browser())
            {
                Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });
                var from = CreateNode(browser, url, "Staff " + Guid.NewGuid().ToString("N"));
                var to = CreateNode(browser, url, "Staff " + Guid.NewGuid().ToString("N"));
                var created = Post(browser, url + "Member/CreateUser", new Dictionary<string, string> { { "nodeId", from }, { "name", "Ulla" }, { "loginName", "ulla" + Guid.NewGuid().ToString("N") } }).Content.ReadAsStringAsync().Result;
                // The slice starts 10 characters past the match, the length of "UserId":" with its
                // quotes and colon, and takes 36, the length of a hyphenated Guid.
                var user = created.Substring(created.IndexOf("\"UserId\":\"") + 10, 36);

                // "members" carries a single id here.
                Assert.Contains("\"result\":\"OK\"", Post(browser, url + "Member/Move", new Dictionary<string, string> { { "members", user }, { "destinationNodeId", to } }).Content.ReadAsStringAsync().Result);

                Assert.Contains("\"MemberId\":\"" + user + "\"", browser.GetStringAsync(url + "OrganizationNode/GetMembers?nodeId=" + to).Result);
                // The id must leave the source node's list as well as join the destination's.
                Assert.DoesNotContain(user, browser.GetStringAsync(url + "OrganizationNode/GetMembers?nodeId=" + from).Result);
            }
        }

        [Fact]
        public void ASecurityRoleGivenOnANodeIsReadInTheNodesProperties()
        {
            var url = Sites.OrganizationUrl;
            var role = "Reviewers " + Guid.NewGuid().ToString("N");
            using (var browser = Sites.Browser())
            {
                Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });
                var node = CreateNode(browser, url, "Audit " + Guid.NewGuid().ToString("N"));
                var saved = Post(browser, url + "SecurityRole/Save", new Dictionary<string, string> { { "Name", role }, { "MemberType", "Custom" } }).Content.ReadAsStringAsync().Result;
                // An offset of 6 skips "id":" and the next 36 characters are the role's Guid.
                var roleId = saved.Substring(saved.IndexOf("\"id\":\"") + 6, 36);

                // The keys follow MVC model binding: the "nodeConfiguration." prefix fills one
                // object, and "permissions[0]" with its nested "[0]" fills the first item of each
                // list, with indexes starting at 0 and running without gaps.
                var given = Post(browser, url + "OrganizationNode/SaveOrganizationNodeConfiguration", new Dictionary<string, string>
                {
                    { "nodeConfiguration.NodeId", node }, { "nodeConfiguration.Name", "Audit" },
                    { "permissions[0].Id", roleId }, { "permissions[0].Name", role },
                    { "permissions[0].SecurityOperationsAllowed[0].ItemId", node }, { "permissions[0].SecurityOperationsAllowed[0].Operation", "Read" }
                }).Content.ReadAsStringAsync().Result;
                Assert.Contains("\"result\":\"OK\"", given);

                // Only the role's name is looked for on the properties page, not how the
                // permission is shown.
                Assert.Contains(role, browser.GetStringAsync(url + "OrganizationNode/ShowOrganizationNodeProperties?nodeId=" + node).Result);
            }
        }

        [Fact]
        public void ASavedSecurityRoleIsReadBack()
        {
            var url = Sites.OrganizationUrl;
            var name = "Auditors " + Guid.NewGuid().ToString("N");
            using (var browser = Sites.Browser())
            {
                Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });

                var saved = Post(browser, url + "SecurityRole/Save", new Dictionary<string, string> { { "Name", name }, { "MemberType", "Custom" } }).Content.ReadAsStringAsync().Result;
                var id = saved.Substring(saved.IndexOf("\"id\":\"") + 6, 36);

                // The name is checked as an input's value, i.e. the field it will be edited in.
                Assert.Contains("value=\"" + name + "\"", browser.GetStringAsync(url + "SecurityRole/ShowSecurityRoleProperties?securityRoleId=" + id).Result);
                Assert.Contains(name, browser.GetStringAsync(url + "SecurityRole/ShowSecurityRoles").Result);
            }
        }

        [Fact]
        public void ACalendarCreatedIsReadBackInTheCalendarList()
        {
            var url = Sites.OrganizationUrl;
            var name = "Helsinki " + Guid.NewGuid().ToString("N");
            using (var browser = Sites.Browser())
            {
                Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } });

                var saved = Post(browser, url + "Calendar/SaveCalendarConfiguration", new Dictionary<string, string> { { "Name", name }, { "Description", "Office hours" } }).Content.ReadAsStringAsync().Result;
                Assert.Contains("\"result\":\"OK\"", saved);

                // The name must fill a whole table cell in the list.
                Assert.Contains("<td>" + name + "</td>", browser.GetStringAsync(url + "Calendar/ShowCalendars").Result);
            }
        }

        /// <summary>
        /// The node page links its work queue's page, whose form saves the queue's settings and reads them back; a validity ending
        /// before it starts, or members to notify defined with none chosen, is refused with the controller's messages
        /// (DateFromCannotBeAfterDateToForWorkQueueValidity, WorkQueueNotificationAddresseesCannotBeEmpty: hidden strings' tokens) and
        /// nothing is stored.
        /// </summary>
        [Fact]
        public void AWorkQueueSavedFromItsPageIsReadBackAndAnInvalidOneIsNotStored()
        {
            var url = Sites.OrganizationUrl;
            // A fixed member id that the page renders as the key of its checkbox after the save.
            const string administrator = "8f1c2d3e-0000-4000-8000-000000000002";
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var node = CreateNode(browser, url, "Claims " + Guid.NewGuid().ToString("N"));
                var save = url + "OrganizationNode/SaveWorkQueueConfiguration";
                // The properties page must link the work queue page for this node.
                Assert.Contains("/OrganizationNode/GetWorkQueueConfiguration?nodeId=" + node, browser.GetStringAsync(url + "OrganizationNode/ShowOrganizationNodeProperties?nodeId=" + node).Result);

                // AdminPagesTests.Post takes alternating field names and values.
                // "MembersToNotify.Index" names the key, here "new", used inside the brackets of
                // the next field, which lets MVC bind a list whose keys aren't 0, 1, 2.
                var saved = AdminPagesTests.Post(browser, save, "NodeId", node, "NotifiesNewTasks", "true", "DefinesMembersToNotify", "true", "MembersToNotify.Index", "new",
                    "MembersToNotify[new].Id", administrator, "DefinesValidity", "true", "ValidFrom", "2027-01-04T08:00:00.0000000Z", "ValidTo", "2027-06-30T16:00:00.0000000Z");
                // This validity starts after it ends, so it must be refused.
                var reversed = AdminPagesTests.Post(browser, save, "NodeId", node, "DefinesValidity", "true", "ValidFrom", "2027-07-01T08:00:00.0000000Z", "ValidTo", "2027-06-30T16:00:00.0000000Z");
                // The index names "new" but no "MembersToNotify[new].Id" is sent, so the members
                // to notify are defined and empty.
                var noMembers = AdminPagesTests.Post(browser, save, "NodeId", node, "DefinesMembersToNotify", "true", "MembersToNotify.Index", "new");
                // The page is read after both refused posts, so the checks below also show that
                // neither one overwrote the first save.
                var page = browser.GetStringAsync(url + "OrganizationNode/GetWorkQueueConfiguration?nodeId=" + node + "&nodeName=Claims").Result;

                Assert.Contains("\"result\":\"OK\"", saved);
                Assert.Contains("#-849168184", reversed);
                Assert.Contains("#-849174585", noMembers);
                Assert.Contains("name=\"NotifiesNewTasks\" value=\"true\" checked=\"checked\"", page);
                // NotifiesSignature was not posted, and its box comes back unticked.
                Assert.Contains("name=\"NotifiesSignature\" value=\"true\" />", page);
                // Once saved, the member's box is keyed by its id rather than by "new".
                Assert.Contains("name=\"MembersToNotify[" + administrator + "].Id\" value=\"" + administrator + "\" checked=\"checked\"", page);
                Assert.Contains("name=\"ValidFrom\" value=\"2027-01-04T08:00:00.0000000Z\"", page);
                Assert.Contains("name=\"ValidTo\" value=\"2027-06-30T16:00:00.0000000Z\"", page);
            }
        }

        /// <summary>
        /// A node brought in with a directory link, as the directory synchronization brings nodes in, and made a work queue: its
        /// properties saved with its page's form keep it a work queue and keep its link.
        /// </summary>
        [Fact]
        public void AWorkQueuesPropertiesSavedWithItsPagesFormKeepItAWorkQueueAndItsDirectoryLink()
        {
            var url = Sites.OrganizationUrl;
            var name = "Claims " + Guid.NewGuid().ToString("N");
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var parent = CreateNode(browser, url, "Imports " + Guid.NewGuid().ToString("N"));
                // A sub-node with an LdapPath is imported the way the directory synchronization
                // brings nodes in.
                Import(browser, url, parent, "{\"Node\":{\"SubNodes\":[{\"Name\":\"" + name + "\",\"LdapPath\":\"OU=Sales,DC=example,DC=org\"}]}}");
                // The regex finds the NodeId written just before this parent's id as ParentNodeId,
                // so it depends on that property order in the tree JSON.
                var nodeId = Regex.Match(browser.GetStringAsync(url + "OrganizationNode/GetOrganizationNodeTree?nodeId=" + parent).Result, "\"NodeId\":\"([^\"]+)\",\"ParentNodeId\":\"" + parent).Groups[1].Value;
                // Only the NodeId is sent, which is enough to make the node a work queue.
                AdminPagesTests.Json(browser, url + "OrganizationNode/SaveWorkQueueConfiguration", "{\"workQueueConfiguration\":{\"NodeId\":\"" + nodeId + "\"}}");
                var page = browser.GetStringAsync(url + "OrganizationNode/ShowOrganizationNodeProperties?nodeId=" + nodeId).Result;
                // Singleline lets the dot match line breaks, and the lazy .*? stops at the first
                // </form>, so only that form's fields are taken.
                var form = Regex.Match(page, "<form id=\"nodeProperties\".*?</form>", RegexOptions.Singleline).Value;
                // Every name="…" value="…" pair is flattened into name, value, name, value… in
                // page order, the shape AdminPagesTests.Post takes, so the form is posted back
                // unchanged. Only attributes written name-then-value are picked up.
                var fields = Regex.Matches(form, "name=\"([^\"]+)\" value=\"([^\"]*)\"").Cast<Match>().SelectMany(m => new[] { m.Groups[1].Value, m.Groups[2].Value }).ToArray();

                Assert.Contains("\"result\":\"OK\"", AdminPagesTests.Post(browser, url + "OrganizationNode/SaveOrganizationNodeConfiguration", fields));
                // [^}]* keeps the match inside one node's JSON object, so the flag and the link
                // must belong to the named node.
                Assert.Matches("\"Name\":\"" + name + "\"[^}]*\"IsWorkQueue\":true,\"LdapPath\":\"OU=Sales,DC=example,DC=org\"", browser.GetStringAsync(url + "OrganizationNode/GetOrganizationTree").Result);
            }
        }

        /// <summary>
        /// A node is disabled and deleted only by a post: a GET of those addresses, as a link or an image of another page sends it,
        /// changes nothing.
        /// </summary>
        [Fact]
        public void ANodeIsDeletedByAPostAndNotByAGet()
        {
            var url = Sites.OrganizationUrl;
            var name = "Archive " + Guid.NewGuid().ToString("N");
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var node = CreateNode(browser, url, name);
                // The two GETs are awaited but their status is ignored, because only their effect
                // on the node is checked.
                browser.GetAsync(url + "OrganizationNode/DisableNode?nodeId=" + node).Wait();
                browser.GetAsync(url + "OrganizationNode/DeleteOrganizationNode?nodeId=" + node).Wait();
                // The node is still listed and still Enabled, so neither GET disabled or deleted
                // it.
                Assert.Matches("\"Name\":\"" + name + "\"[^}]*\"Enabled\":true", browser.GetStringAsync(url + "OrganizationNode/GetOrganizationTree").Result);

                // The same delete sent as a form post takes effect.
                Assert.Contains("\"result\":\"OK\"", Post(browser, url + "OrganizationNode/DeleteOrganizationNode", new Dictionary<string, string> { { "nodeId", node } }).Content.ReadAsStringAsync().Result);
                Assert.DoesNotContain(name, browser.GetStringAsync(url + "OrganizationNode/GetOrganizationTree").Result);
            }
        }

        private static string CreateNode(HttpClient browser, string url, string name)
        {
            // A fixed parent id that places every node these tests create under the same root.
            var created = Post(browser, url + "OrganizationNode/Create", new Dictionary<string, string> { { "parentId", "11111111-1111-1111-1111-111111111111" }, { "name", name } }).Content.ReadAsStringAsync().Result;
            Assert.Contains("\"result\":\"OK\"", created);
            // The offset of 10 skips "nodeId":" and the next 36 characters are the new node's
            // Guid.
            return created.Substring(created.IndexOf("\"nodeId\":\"") + 10, 36);
        }

        /// <summary>
        /// An organization file of the given JSON imported under the node by the site's Import.
        /// </summary>
        private static void Import(HttpClient browser, string url, string parentId, string json)
        {
            // The parent id goes as a plain form field and the JSON as a file part named "file"
            // with a file name, the way an upload from the page arrives.
            var file = new MultipartFormDataContent { { new StringContent(parentId), "parentId" }, { new StringContent(json), "file", "organization.json" } };
            Assert.Contains("\"result\":\"OK\"", browser.PostAsync(url + "OrganizationNode/Import", file).Result.Content.ReadAsStringAsync().Result);
        }

        private static HttpResponseMessage Post(HttpClient browser, string url, Dictionary<string, string> form)
        {
            // The dictionary becomes a URL-encoded form body, and the raw response is returned so
            // that callers choose which part to check.
            return browser.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }
    }
}
