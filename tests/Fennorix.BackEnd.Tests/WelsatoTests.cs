using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Qframework.BackEnd.Messages;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Welsato.BusinessLayer.Messages.Dossiers;
using Welsato.BusinessLayer.Messages.Procedures;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    /// <summary>
    /// The Welsato store through the host: procedures with their versions, and the new dossier of
    /// a procedure version.
    /// </summary>
    [Collection(RunningHost.Collection)]
    public class WelsatoTests
    {
        /// <summary>
        /// Rows written straight into the tables carry this tenant, the same one the portal tests
        /// write under, so that the administrator's session reads them back.
        /// </summary>
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
        private readonly IActionDispatcher dispatcher;
        private readonly Guid sessionId;

        public WelsatoTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
            sessionId = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA",
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
        }

        private static void Insert(string sql, params object[] values)
        {
            using (var context = new DataAccessContext())
                DataAccessHelper.ExecuteNonQuery(sql, context, values.Select((v, i) => (IDataParameter)DataAccessHelper.CreateParameter(context, "p" + i, v)).ToArray());
        }

        [Fact]
        public void AProceduresVersionsAreReadBackAndItsNewDossierTakesTheDefaultVersionAndItsLayout()
        {
            // Fresh ids on every run keep these rows apart from earlier runs' rows.
            Guid procedure = Guid.NewGuid(), first = Guid.NewGuid(), second = Guid.NewGuid(), subClass = Guid.NewGuid(), amount = Guid.NewGuid(), item = Guid.NewGuid(), node = Guid.NewGuid();
            // The procedure's default version is the second one, so the new dossier must take
            // version "2" even though "1" is listed first.
            Insert("INSERT INTO welsato_procedure (id, tenant_id, name, default_version_id) VALUES (@p0, @p1, 'Licence request', @p2)", procedure, TenantId, second);
            // Only version "2" has a default node. The dossier's current node is checked against
            // it.
            Insert("INSERT INTO welsato_procedure_version (id, procedure_id, name, default_node_id) VALUES (@p0, @p2, '1', NULL), (@p1, @p2, '2', @p3)", first, second, procedure, node);
            Insert("INSERT INTO welsato_procedure_subclass (id, procedure_id, name) VALUES (@p0, @p1, 'Urgent')", subClass, procedure);
            Insert("INSERT INTO welsato_procedure_data (id, tenant_id, name) VALUES (@p0, @p2, 'Amount'), (@p1, @p2, 'Item')", amount, item, TenantId);
            // Amount has no line block and lands in the dossier's Data. Item sits in block "Items"
            // and lands in that block's line.
            Insert("INSERT INTO welsato_layout (version_id, data_id, line_block, position) VALUES (@p0, @p1, NULL, 0), (@p0, @p2, 'Items', 1)", second, amount, item);

            ProcedureMessage read = Assert.Single(dispatcher.ExecuteSync<List<ProcedureMessage>>("GetProceduresWithVersions", new VoidRequest { SessionId = sessionId }), p => p.Id == procedure);
            // The test expects the versions in the order first, second.
            Assert.Equal(new[] { first, second }, read.Versions.Select(v => v.Id));
            Assert.Equal(node, read.Versions[1].DefaultNodeId);

            DossierMessage dossier = dispatcher.ExecuteSync<DossierMessage>("GetNewDossier", new NewDossierRequest(procedure, subClass) { SessionId = sessionId });
            Assert.Equal(second, dossier.ProcedureVersionId);
            Assert.Equal("Urgent", dossier.ProcedureSubClassName);
            Assert.Equal(node, dossier.DossierCurrentNodeId);
            Assert.Equal(amount, Assert.Single(dossier.Data).DataId);
            Assert.Equal(item, Assert.Single(Assert.Single(dossier.Lines, l => l.LineBlock == "Items").Data).DataId);
            Assert.Empty(dossier.DossierParents);

            // A version or a sub-class that is not the procedure's is refused.
            Assert.Throws<TechnicalException>(() => dispatcher.ExecuteSync<DossierMessage>("GetNewDossier", new NewDossierRequest(Guid.NewGuid(), Guid.Empty, second) { SessionId = sessionId }));
            // A random sub-class id is refused for a procedure that exists.
            Assert.Throws<TechnicalException>(() => dispatcher.ExecuteSync<DossierMessage>("GetNewDossier", new NewDossierRequest(procedure, Guid.NewGuid()) { SessionId = sessionId }));
            // A procedure that names no id has no sub-classes.
            Assert.Empty(dispatcher.ExecuteSync<List<ProcedureSubClassMessage>>("GetProcedureSubClasses", new SimpleProcedureMessage { SessionId = sessionId }));
        }
    }
}
