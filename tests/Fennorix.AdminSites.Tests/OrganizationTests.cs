using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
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
                Assert.Equal(HttpStatusCode.Redirect, Post(browser, url + "Home/Login", new Dictionary<string, string> { { "UserName", "administrator" }, { "Password", "Fennorix.2026" } }).StatusCode);

                var created = CreateNode(browser, url, name);
                var tree = browser.GetStringAsync(url + "OrganizationNode/GetOrganizationTree").Result;
                Assert.Contains("\"Name\":\"" + name + "\"", tree);

                var destination = CreateNode(browser, url, "Regions " + Guid.NewGuid().ToString("N"));
                var moved = Post(browser, url + "OrganizationNode/Move", new Dictionary<string, string> { { "nodeId", created }, { "destinationNodeId", destination } }).Content.ReadAsStringAsync().Result;
                Assert.Contains("\"result\":\"OK\"", moved);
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
                var file = new MultipartFormDataContent
                {
                    { new StringContent(node), "parentId" },
                    { new StringContent("{\"Node\":{\"Users\":[{\"Name\":\"" + name + "\",\"LoginName\":\"" + name.Replace(' ', '.') + "\",\"Enabled\":true}]}}"), "file", "organization.json" }
                };
                Assert.Contains("\"result\":\"OK\"", browser.PostAsync(url + "OrganizationNode/Import", file).Result.Content.ReadAsStringAsync().Result);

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
                var user = created.Substring(created.IndexOf("\"UserId\":\"") + 10, 36);

                Assert.Contains("\"result\":\"OK\"", Post(browser, url + "Member/Move", new Dictionary<string, string> { { "members", user }, { "destinationNodeId", to } }).Content.ReadAsStringAsync().Result);

                Assert.Contains("\"MemberId\":\"" + user + "\"", browser.GetStringAsync(url + "OrganizationNode/GetMembers?nodeId=" + to).Result);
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
                var roleId = saved.Substring(saved.IndexOf("\"id\":\"") + 6, 36);

                var given = Post(browser, url + "OrganizationNode/SaveOrganizationNodeConfiguration", new Dictionary<string, string>
                {
                    { "nodeConfiguration.NodeId", node }, { "nodeConfiguration.Name", "Audit" },
                    { "permissions[0].Id", roleId }, { "permissions[0].Name", role },
                    { "permissions[0].SecurityOperationsAllowed[0].ItemId", node }, { "permissions[0].SecurityOperationsAllowed[0].Operation", "Read" }
                }).Content.ReadAsStringAsync().Result;
                Assert.Contains("\"result\":\"OK\"", given);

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

                Assert.Contains("<td>" + name + "</td>", browser.GetStringAsync(url + "Calendar/ShowCalendars").Result);
            }
        }

        private static string CreateNode(HttpClient browser, string url, string name)
        {
            var created = Post(browser, url + "OrganizationNode/Create", new Dictionary<string, string> { { "parentId", "11111111-1111-1111-1111-111111111111" }, { "name", name } }).Content.ReadAsStringAsync().Result;
            Assert.Contains("\"result\":\"OK\"", created);
            return created.Substring(created.IndexOf("\"nodeId\":\"") + 10, 36);
        }

        private static HttpResponseMessage Post(HttpClient browser, string url, Dictionary<string, string> form)
        {
            return browser.PostAsync(url, new FormUrlEncodedContent(form)).Result;
        }
    }
}
