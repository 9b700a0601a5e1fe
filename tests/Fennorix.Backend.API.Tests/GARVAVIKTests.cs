using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;
using Qframework.Client;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Backend.API.Tests
{
    public class GARVAVIKTests
    {
        /// <summary>
        /// The organization tree's root node. New nodes go under it, and operations are read on it.
        /// </summary>
        private static readonly Guid RootNodeId = new Guid("11111111-1111-1111-1111-111111111111");

        [Fact]
        public void AdministratorCreatesANodeAndReadsItInTheTreeAndItsLog()
        {
            var config = BackendApi.Config("FennorixGARVAVIK", "GARVAVIK");
            var sessions = new SessionManager();
            var session = sessions.LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var connector = new Connector(config, () => session.SessionId, () => session.TenantId);

            var nodeId = (Guid)connector.Post<JObject>("CreateNewOrganizationNode", new { ParentNodeId = RootNodeId, Name = "Purchasing" })["NodeId"];
            // The children are read with a PUT.
            var tree = connector.Put<JObject>("GetOrganizationNodeChildren", new { NodeId = RootNodeId });
            var log = connector.Get<JObject>("GetOrganizationNodeHistory", new { nodeId });
            // Deletion and logout happen before the assertions, so the node and the session are
            // gone even when an assertion fails. The log was read before the delete and holds only
            // the Create.
            connector.Delete("DeleteOrganizationNode", new { nodeId });
            sessions.LogoutAsync(config, session.SessionId, session.TenantId).Wait();

            Assert.Contains(tree["SubNodes"], node => (Guid)node["NodeId"] == nodeId && (string)node["Name"] == "Purchasing");
            Assert.Equal(new[] { "Create" }, log["Entries"].Select(entry => (string)entry["ActionName"]));
        }

        [Fact]
        public void TwoUsersReadEachTheirOwnOperationsOnANode()
        {
            var config = BackendApi.Config("FennorixGARVAVIK", "GARVAVIK");
            // A fresh role, user and login on every run keep reruns from clashing.
            string role = Guid.NewGuid().ToString(), user = Guid.NewGuid().ToString(), login = "reader-" + user;
            // The role grants only AccessTool and Read, not Delete. The user copies the
            // administrator's tenant, password hash and node, so it logs on with the same
            // password.
            PortalOperationsTests.Psql($@"INSERT INTO security_role (id, tenant_id, name) VALUES ('{role}', '8f1c2d3e-0000-4000-8000-000000000001', 'Readers {role}');
                    INSERT INTO security_role_tool_operation (role_id, tool_name, operation) VALUES ('{role}', 'FennorixGARVAVIK', 'AccessTool'), ('{role}', 'FennorixGARVAVIK', 'Read');
                    INSERT INTO app_user (id, tenant_id, login_name, name, password_hash, node_id) SELECT '{user}', tenant_id, '{login}', 'A reader', password_hash, node_id FROM app_user WHERE login_name = 'administrator';
                    INSERT INTO security_role_member (role_id, user_id) VALUES ('{role}', '{user}');");

            var administrator = new SessionManager().LoginAsync(config, "administrator", "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            var reader = new SessionManager().LoginAsync(config, login, "Fennorix.2026", "127.0.0.1", null, null, null, false).Result;
            // Each session asks for its own operations on the root node.
            var administratorOperations = new Connector(config, () => administrator.SessionId, () => administrator.TenantId).Get<List<string>>("GetMyOrganizationNodeSecurityDescriptor", new { nodeId = RootNodeId });
            var readerOperations = new Connector(config, () => reader.SessionId, () => reader.TenantId).Get<List<string>>("GetMyOrganizationNodeSecurityDescriptor", new { nodeId = RootNodeId });

            Assert.Contains("Delete", administratorOperations);
            Assert.DoesNotContain("Delete", readerOperations);
        }
    }
}
