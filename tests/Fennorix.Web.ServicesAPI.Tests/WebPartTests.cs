using System;
using System.Collections.Generic;
using System.Net.Http;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Npgsql;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class WebPartTests
    {
        internal const string Database = "Host=127.0.0.1;Username=fennorix;Password=fennorix;Database=fennorix";

        [Fact]
        public void TheListViewWebPartShowsTheRowsOfAView()
        {
            var template = Guid.NewGuid();
            var version = Guid.NewGuid();
            var name = "Purchase " + template.ToString("N").Substring(0, 6);
            using (var connection = new NpgsqlConnection(Database))
            {
                connection.Open();
                var insert = new NpgsqlCommand(
                    "INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES (@t, @tenant, @root, 'Template', @name), (@v, @tenant, @t, 'Version', 'v1');"
                    + "INSERT INTO template (id, production_version_id) VALUES (@t, @v); INSERT INTO template_version (id, template_id, is_draft) VALUES (@v, @t, false);", connection);
                insert.Parameters.AddWithValue("t", template);
                insert.Parameters.AddWithValue("v", version);
                insert.Parameters.AddWithValue("tenant", new Guid(Services.TenantId));
                insert.Parameters.AddWithValue("root", NewPackageRequest.RootPackageId);
                insert.Parameters.AddWithValue("name", name);
                insert.ExecuteNonQuery();
            }

            var config = new ServerConfig(Services.BackendApiUrl, "FennorixWebSite", "WebSite");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var view = new TemplateViewMessage
            {
                Name = "Templates", ListType = ViewType.TemplatesVersions, PackageId = NewPackageRequest.RootPackageId, PageSize = 50, PerformRecursiveQuery = true,
                Columns = new List<ColumnAppearance> { new ColumnAppearance("TemplateName", "Template"), new ColumnAppearance("VersionName", "Version"), new ColumnAppearance("TemplateVersionId", "Id") }
            };
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            // The view covers the root package recursively, so the template inserted under the
            // root is among its rows.
            var viewId = connector.Post<TemplateViewRequestResponse>("UpdateTemplateView", view).ListId;

            var page = new HttpClient { Timeout = TimeSpan.FromMinutes(2) }.GetStringAsync(Services.WebPartHostUrl + "Default.aspx?viewId=" + viewId).Result;
            // The view and the packages are removed before the assertions, so they are also gone
            // when an assertion fails.
            connector.Delete("DeleteTemplateView", new { viewId });
            using (var connection = new NpgsqlConnection(Database))
            {
                connection.Open();
                var delete = new NpgsqlCommand("DELETE FROM package WHERE id IN (@v, @t)", connection);
                delete.Parameters.AddWithValue("t", template);
                delete.Parameters.AddWithValue("v", version);
                delete.ExecuteNonQuery();
            }

            Assert.Contains(">Templates<", page);
            Assert.Contains(">" + name + "</td>", page);
            // Each row carries its version id in an attribute, which is how the test finds the
            // inserted version.
            Assert.Contains("atTemplateVersionId=\"" + version + "\"", page);
        }
    }
}
