using System;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class GARVAVIKTests
    {
        private static readonly Guid RootNodeId = new Guid("11111111-1111-1111-1111-111111111111");

        [Fact]
        public void AdministratorCreatesANodeAndReadsItInTheTreeAndItsLog()
        {
            var config = BackendApi.Config("FennorixGARVAVIK", "GARVAVIK");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            var nodeId = (Guid)connector.Post<JObject>("CreateNewOrganizationNode", new { ParentNodeId = RootNodeId, Name = "Purchasing" })["NodeId"];
            var tree = connector.Put<JObject>("GetOrganizationNodeChildren", new { NodeId = RootNodeId });
            var log = connector.Get<JObject>("GetOrganizationNodeHistory", new { nodeId });
            connector.Delete("DeleteOrganizationNode", new { nodeId });
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Contains(tree["SubNodes"], node => (Guid)node["NodeId"] == nodeId && (string)node["Name"] == "Purchasing");
            Assert.Equal(new[] { "Create" }, log["Entries"].Select(entry => (string)entry["ActionName"]));
        }
    }
}
