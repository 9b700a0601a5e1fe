using System;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace Fennorix.AdminSites.Tests
{
    /// <summary>
    /// The organization site's log, permission audit, references and home indicators, as its pages ask for them.
    /// </summary>
    public class AuditTests
    {
        /// <summary>
        /// Every node the tests create goes under this root node. OrganizationTests.CreateNode
        /// posts the same id.
        /// </summary>
        private const string Root = "11111111-1111-1111-1111-111111111111";
        private const string UsersRole = "8f1c2d3e-0000-4000-8000-000000000005";

        [Fact]
        public void ANodeCreatedAndMovedShowsBothInItsLogLinkedFromItsPage()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var node = Node(browser, url, "Sales " + Guid.NewGuid().ToString("N"));
                // The destination is a second fresh node, so the move only involves nodes this
                // test made.
                AdminPagesTests.Post(browser, url + "OrganizationNode/Move", "nodeId", node, "destinationNodeId", Node(browser, url, "Regions " + Guid.NewGuid().ToString("N")));
                var page = browser.GetStringAsync(url + "OrganizationNode/ShowOrganizationNodeProperties?nodeId=" + node).Result;
                // The history link is taken from the node page rather than built, so the test
                // follows whatever query the page writes. Its "&amp;" is HTML-escaped and must be
                // unescaped before the request.
                var log = browser.GetStringAsync(url + Regex.Match(page, "href=\"/(OrganizationNode/GetHistory[^\"]+)\"").Groups[1].Value.Replace("&amp;", "&")).Result;

                Assert.Contains("<td>Create</td>", log);
                Assert.Contains("<td>Move</td>", log);
            }
        }

        [Fact]
        public void ARoleGivenOnANodeIsInThatNodesPermissionAudit()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                var name = "Audited " + Guid.NewGuid().ToString("N");
                var node = Node(browser, url, name);
                // Posts the node's whole configuration with one permission: UsersRole may Read the
                // node itself, with inheritance applied.
                var saved = AdminPagesTests.Post(browser, url + "OrganizationNode/SaveOrganizationNodeConfiguration", "nodeConfiguration.NodeId", node, "nodeConfiguration.ParentNodeId", Root,
                    "nodeConfiguration.Enabled", "true", "nodeConfiguration.Name", name, "permissions[0].Id", UsersRole, "permissions[0].MemberType", "Role",
                    "permissions[0].SecurityOperationsAllowed[0].ItemId", node, "permissions[0].SecurityOperationsAllowed[0].Operation", "Read",
                    "permissions[0].SecurityOperationsAllowed[0].AccessLevel", "Allow", "permissions[0].SecurityOperationsAllowed[0].ApplyInheritance", "true");
                var audit = browser.GetStringAsync(url + "Settings/GetNodePermissions?nodeId=" + node).Result;

                Assert.Contains("\"result\":\"OK\"", saved);
                // The audit row is matched as one run of JSON, so key order and the null
                // memberName of a role grant are part of the check.
                Assert.Contains("\"roleName\":\"Users\",\"memberName\":null,\"itemName\":\"" + name + "\",\"operation\":\"Read\"", audit);
            }
        }

        [Fact]
        public void TheReferencesPageAsksForWhatItsListChoosesAndTheHomeIndicatorsAnswer()
        {
            var url = Sites.OrganizationUrl;
            using (var browser = AdminPagesTests.LoggedOn(url))
            {
                // Guid.Empty and "x" only fill the member parameters. The check is on the script
                // the page writes, not on any member.
                var references = browser.GetStringAsync(url + "References/ShowUserReferences?nodeId=" + Root + "&memberId=" + Guid.Empty + "&memberName=x").Result;
                var licences = browser.GetStringAsync(url + "Home/GetEnabledLicenseCount").Result;

                Assert.Contains("Group: ['GetGroupsWithMember']", references);
                // The count must be exactly 0 enabled licences, inside the site's usual OK
                // envelope.
                Assert.Contains("\"result\":\"OK\",\"message\":\"\",\"data\":0", licences);
            }
        }

        private static string Node(HttpClient browser, string url, string name)
        {
            // If the answer has no nodeId, this returns an empty string instead of throwing.
            return Regex.Match(AdminPagesTests.Post(browser, url + "OrganizationNode/Create", "parentId", Root, "name", name), "\"nodeId\":\"([^\"]+)\"").Groups[1].Value;
        }
    }
}
