using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.DataLayer;
using Qframework.BackEnd.Messages;
using Qframework.BackEnd.Messages.Security;
using Qframework.Client;
using Qframework.Client.Session;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.BackEnd.Tests
{
    [Collection(RunningHost.Collection)]
    public class StageAlertTests
    {
        private readonly IActionDispatcher dispatcher;

        public StageAlertTests(RunningHost host)
        {
            dispatcher = host.Dispatcher;
        }

        [Fact]
        public void AStageAlertIsMarkedReadOnceByItsFirstReader()
        {
            var tenant = new Guid("8f1c2d3e-0000-4000-8000-000000000001");
            var alert = new FlowStageTo(new FlowStage(new Flow(Guid.NewGuid()), Guid.NewGuid()), Guid.NewGuid(), true);
            using (var context = new DataAccessContext())
            {
                DataAccessHelper.ExecuteNonQuery("INSERT INTO flow (id, tenant_id, template_version_id, status) VALUES (@id, @tenant, @id, 0)", context,
                    DataAccessHelper.CreateParameter(context, "id", alert.Stage.Flow.Id), DataAccessHelper.CreateParameter(context, "tenant", tenant));
                DataAdapterFactory.Instance.GetFlowStageToDataAdapter(tenant).Update(alert, context);
            }
            Guid sessionId = dispatcher.ExecuteSync<SessionResponse>("GetNewSession", new SessionRequest
            {
                Credentials = SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA",
                CultureName = "en-US",
                UICultureName = "en-US"
            }).SessionId;
            var request = new FlowStageToRequest { FlowId = alert.Stage.Flow.Id, StageId = alert.Stage.StageId, MemberId = alert.MemberId, IsExpectedTime = true, SessionId = sessionId };

            dispatcher.ExecuteSync<VoidResponse>("SetStageAlertAsRead", request);
            DataAdapterFactory.Instance.GetFlowStageToDataAdapter(tenant).Fill(alert);
            DateTime firstRead = alert.Read.Value;
            Assert.Equal(new Guid("8f1c2d3e-0000-4000-8000-000000000002"), alert.ReadBy.Id);
            dispatcher.ExecuteSync<VoidResponse>("SetStageAlertAsRead", request);
            DataAdapterFactory.Instance.GetFlowStageToDataAdapter(tenant).Fill(alert);
            Assert.Equal(firstRead, alert.Read.Value);
        }
    }
}
