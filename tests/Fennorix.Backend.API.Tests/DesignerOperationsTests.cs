using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    /// <summary>
    /// The process designer's operations the Backend API publishes in the designer's own models.
    /// </summary>
    public class DesignerOperationsTests
    {
        /// <summary>
        /// The container every new package is created in. The event hub and form tests use the same
        /// id.
        /// </summary>
        private static readonly Guid RootPackageId = new Guid("e4e28a10-960c-4078-bec7-6f9a3f93e940");

        private static Connector Designer()
        {
            var config = BackendApi.Config("FennorixWebSite", "WebSite");
            var session = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            return new Connector(config, () => session.SessionId, () => session.TenantId);
        }

        private static Guid NewTemplate(Connector designer)
        {
            // A Guid in the package's name keeps each run's package distinct. The template is
            // created inside it, so the tests share no template.
            var package = designer.Post<JObject>("CreateNewPackage", new { ContainerId = RootPackageId, Name = "Designer " + Guid.NewGuid(), Description = "" });
            // The new template's id is answered under "PackageId".
            return (Guid)designer.Post<JObject>("CreateNewTemplate", new { ContainerId = (Guid)package["PackageId"], Name = "Template", Description = "", IsBpmn = true })["PackageId"];
        }

        [Fact]
        public void ATemplatesCheckOutUndoneAnswersTheTreeItemAndStandsInItsHistory()
        {
            var designer = Designer();
            var templateId = NewTemplate(designer);
            // The template is checked out first so the undo has something to undo, and the log
            // then holds CheckOut before UndoCheckOut.
            designer.Post<JObject>("CheckOutPackage", new { PackageId = templateId });

            var item = designer.Post<JObject>("UndoCheckOutTemplate", new { packageId = templateId });
            var log = designer.Get<JObject>("GetPackageLog", new { packageId = templateId });

            Assert.Equal(templateId, (Guid)item["Id"]);
            // After the undo, nobody holds the template, which the answer gives as a JSON null.
            Assert.Equal(JTokenType.Null, item["CheckoutBy"].Type);
            Assert.Equal(new[] { "CheckOut", "UndoCheckOut" }, log["Entries"].Select(e => (string)e["ActionName"]));
            Assert.Equal("Administrator", (string)log["Entries"][0]["User"]["Name"]);
        }

        [Fact]
        public void AFreshTemplatesItemListsAreEmptyAndAnItemNotStoredYetAnswersEmpty()
        {
            var designer = Designer();
            var templateId = NewTemplate(designer);

            // An empty version id asks about the fresh template, whose lists are all empty.
            foreach (var items in new[] { "Bots", "EventHandlers", "Integrations", "Validations", "Worklets" })
                Assert.Empty(designer.Get<JArray>("GetPackageTemplate" + items, new { packageId = templateId, templateId, versionId = Guid.Empty }));
            var missing = Guid.NewGuid();
            // a new item's panel saves: its lookup answers it empty under its id, as a new role's does
            foreach (var find in new[] { "FindTemplateValidationById", "FindTemplateEventHandlerById", "FindTemplateDataDomainById" })
                Assert.Equal(missing, (Guid)designer.Get<JObject>(find, new { id = missing })["Id"]);
        }

        [Fact]
        public void ASoapDataSourceListsTheMethodsAndResultColumnsOfTheAsmxServicesWsdl()
        {
            // Port 0 lets the system pick a free port. The probe is stopped so the web host can
            // bind that port right after.
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // The services folder is found four levels above the test binaries' directory.
            WebHost.Server.Start(Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../065_FennorixWebServices")), port, "/");
            var service = new { url = "http://127.0.0.1:" + port + "/WebLists.asmx", useNetworkCredentials = false, userName = "administrator", password = "Fennorix.2026", method = "GetTemplates" };
            var designer = Designer();

            var methods = designer.Post<JObject>("LoadWebServiceMethods", service);
            var columns = designer.Post<JArray>("WebServiceColumnMapping", service);

            Assert.Contains(methods["Rows"], row => (string)row["Method"] == "GetFlowTasks" && (string)row["Parameters"] == "flowid");
            Assert.Equal(new[] { "TemplateId", "VersionId", "TemplateName", "VersionName" }, columns.Select(c => (string)c));
            // SetWebServiceUrl answers the url it was given.
            Assert.Equal(service.url, designer.Post<string>("SetWebServiceUrl", service));
        }

        [Fact]
        public void TheAIAssistantIsDeactivatedWhereNoLicenceGivesCreditsAndTheBuiltInContentIsEmpty()
        {
            var designer = Designer();

            Assert.Equal("Deactivated", designer.Get<string>("AIAssistant/Status"));
            Assert.False(designer.Get<bool>("IsAIAssistantEnabled"));
            Assert.Empty(designer.Get<JArray>("GetBuiltInIntegrations", new { groupId = Guid.NewGuid() }));
            Assert.Empty(designer.Get<JArray>("GetConnectionParameterTypes", new { groupId = Guid.NewGuid() }));
        }
    }
}
