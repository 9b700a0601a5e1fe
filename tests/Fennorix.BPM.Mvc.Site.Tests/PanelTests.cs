using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using Npgsql;
using Xunit;

namespace Fennorix.BPM.Mvc.Site.Tests
{
    public class PanelTests
    {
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

        [Fact]
        public void TheSearchPanelOpens()
        {
            using (var browser = Administrator())
            {
                var panel = browser.GetAsync("Package/GeneralSearch").Result;

                Assert.Equal(HttpStatusCode.OK, panel.StatusCode);
                Assert.Contains("data-module=\"SearchPanel\"", panel.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void APanelOfNoPackageIsRefusedWithTheOperationItNeeds()
        {
            using (var browser = Administrator())
            {
                var panel = browser.GetAsync("Package/AddPackage?containerId=none&parentName=x&parentDescription=x").Result;
                var refusal = browser.GetAsync(panel.Headers.Location).Result;

                Assert.Equal(HttpStatusCode.Found, panel.StatusCode);
                Assert.StartsWith("/Home/UnauthorizedRedirect", panel.Headers.Location.OriginalString);
                Assert.Equal((HttpStatusCode)403, refusal.StatusCode);
                Assert.Contains("id=\"unauthorized\"", refusal.Content.ReadAsStringAsync().Result);
            }
        }

        [Fact]
        public void APanelIsRefusedToADesignerWithoutThePackageOperation()
        {
            // A designer who may use the site but holds no operation on any package; same password as the administrator.
            using (var connection = new NpgsqlConnection("Host=127.0.0.1;Username=fennorix;Password=fennorix;Database=fennorix"))
            {
                connection.Open();
                new NpgsqlCommand("INSERT INTO app_user (id, tenant_id, login_name, name, email, password_hash) SELECT @user, tenant_id, 'designer', 'Designer', 'designer@localhost', password_hash FROM app_user WHERE login_name = 'administrator' ON CONFLICT DO NOTHING;"
                    + "INSERT INTO security_role (id, tenant_id, name) SELECT @role, tenant_id, 'Designers' FROM app_user WHERE id = @user ON CONFLICT DO NOTHING;"
                    + "INSERT INTO security_role_member (role_id, user_id) VALUES (@role, @user) ON CONFLICT DO NOTHING;"
                    + "INSERT INTO security_role_tool_operation (role_id, tool_name, operation) VALUES (@role, 'FennorixBPMWeb', 'AccessTool'), (@role, 'FennorixBPMWeb', 'WebSite') ON CONFLICT DO NOTHING;", connection)
                {
                    Parameters = { new NpgsqlParameter("user", new Guid("8f1c2d3e-0000-4000-8000-0000000000d1")), new NpgsqlParameter("role", new Guid("8f1c2d3e-0000-4000-8000-0000000000d2")) }
                }.ExecuteNonQuery();
            }
            using (var browser = Sites.Browser())
            {
                browser.PostAsync("Home/Login", new FormUrlEncodedContent(new Dictionary<string, string> { { "UserName", "designer" }, { "Password", "Fennorix.2026" } })).Wait();
                var panel = browser.GetAsync("Package/AddPackage?containerId=e4e28a10-960c-4078-bec7-6f9a3f93e940&parentName=Root&parentDescription=x").Result;

                Assert.Equal(HttpStatusCode.Found, panel.StatusCode);
                Assert.Equal("/Home/UnauthorizedRedirect?operationName=Create", panel.Headers.Location.OriginalString);
            }
        }
    }
}
