/*
 * A template with a production version is written straight into the database. The test then logs
 * on to the Backend API and saves a templates-versions view through the client. It fetches the web
 * part host page for that view and deletes the view. Finally it splits the page into the contents
 * of its script blocks and everything else, so the row block's code can be checked to sit only
 * inside scripts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Web.ServicesAPI.Tests
{
    public class WebPartScriptTests
    {
        [Fact]
        public void TheListViewWebPartsBlocksAreScriptAndNoneOfItsTextShows()
        {
            // The host page shows the first 50 rows by template name, so the template's name sorts before the other tests' ones.
            string template = Guid.NewGuid().ToString(), version = Guid.NewGuid().ToString();
            // The template and version rows reuse the package ids, with the version's package
            // contained by the template's.
            TokenTests.Psql($"INSERT INTO package (id, tenant_id, container_id, package_type, name) VALUES ('{template}', '{Services.TenantId}', 'e4e28a10-960c-4078-bec7-6f9a3f93e940', 'Template', '0 Scripted'), ('{version}', '{Services.TenantId}', '{template}', 'Version', 'V1');"
                + $" INSERT INTO template (id, production_version_id) VALUES ('{template}', '{version}'); INSERT INTO template_version (id, template_id, is_draft) VALUES ('{version}', '{template}', false);");
            var config = new ServerConfig(Services.BackendApiUrl, "FennorixWebSite", "WebSite");
            // The login blocks on the task; the Connector then reads the session id and tenant
            // through delegates on each call.
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);
            var view = new TemplateViewMessage
            {
                Name = "Scripted", ListType = ViewType.TemplatesVersions, PackageId = NewPackageRequest.RootPackageId, PageSize = 50, PerformRecursiveQuery = true,
                Columns = new List<ColumnAppearance> { new ColumnAppearance("TemplateName", "Template"), new ColumnAppearance("TemplateVersionId", "Id") }
            };
            // The returned ListId picks the view in the host page's address and in the later
            // delete.
            var viewId = connector.Post<TemplateViewRequestResponse>("UpdateTemplateView", view).ListId;

            var page = new HttpClient { Timeout = TimeSpan.FromMinutes(2) }.GetStringAsync(Services.WebPartHostUrl + "Default.aspx?viewId=" + viewId).Result;
            // The view is deleted before any assertion runs, so a failing assertion does not leave
            // it behind.
            connector.Delete("DeleteTemplateView", new { viewId });

            // Singleline lets ".*?" span lines, and the lazy match ends each block at its first
            // "</script>"; the contents of all blocks are joined into one string.
            var scripts = string.Concat(Regex.Matches(page, "<script[^>]*>(.*?)</script>", RegexOptions.Singleline).Cast<Match>().Select(m => m.Groups[1].Value));
            var outside = Regex.Replace(page, "<script[^>]*>.*?</script>", "", RegexOptions.Singleline);
            // The row is looked for in the whole page, since the row's cell is expected as markup.
            Assert.Contains(">0 Scripted</td>", page);
            Assert.DoesNotContain("var elementId", outside);
            Assert.DoesNotContain("itemActionMenuContent", outside);
            // The row block runs: its HTML comment marks stand on lines of their own.
            Assert.Contains("\nvar elementId = 'ListView';", scripts);
            // The host's action label "Show the version's Id" is encoded inside its single-quoted literal.
            Assert.Contains("itemActionMenuContent = itemActionMenuContent + 'Show the version\\u0027s Id';", scripts);
        }
    }
}
