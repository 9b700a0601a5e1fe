using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Interaction;
using Qframework.BusinessLayer.Messages.Security;
using Qframework.Client;
using Xunit;

namespace Fennorix.Flows.Tests
{
    /// <summary>
    /// A client reaches the flow operations the host publishes over .NET Remoting, as a tool's
    /// Qframework.Client dispatcher does; the engine's queue is processed in this process.
    /// </summary>
    [Collection("Host")]
    public class ClientTests
    {
        /// <summary>
        /// This is the user the session logs in as; GetFlowInfo later reports it as the flow's
        /// starter.
        /// </summary>
        private static readonly Guid AdministratorId = new Guid("8f1c2d3e-0000-4000-8000-000000000002");
        private readonly IActionDispatcher dispatcher;
        private readonly Guid session;

        public ClientTests(RunningHost host)
        {
            var node = new XmlDocument();
            // The dispatcher reaches the host started by the Host collection fixture. The
            // constructor's RunningHost parameter ties these tests to that fixture.
            node.LoadXml("<Service connectionMethod='Remoting' protocol='tcp' server='127.0.0.1' port='17778' namespace='Fennorix.Backend.BusinessActionsGateway' />");
            dispatcher = new ActionDispatcherFactory().GetDispatcher(node.DocumentElement);
            // One session is opened per test instance, and every request below carries its id.
            session = dispatcher.ExecuteSync<Qframework.BackEnd.Messages.Security.SessionResponse>("GetNewSession", new Qframework.BackEnd.Messages.Security.SessionRequest
            {
                Credentials = Qframework.Client.Session.SessionManager.EncodeCredentials("administrator", "Fennorix.2026", null),
                ToolName = "BPA"
            }).SessionId;
        }

        private FlowResponse Start(TemplateVersionBuilder version)
        {
            var message = new FlowMessage { VersionId = version.VersionId, FlowName = "Client", SessionId = session };
            // An Amount of 500 is over 100, so the gateway takes the High formula and Result
            // becomes 501.
            var data = new DataMessageBase { DataId = version.Amount };
            data.AddValue("500");
            message.Data.Add(data);
            var role = new RoleMessageBase { RoleId = version.Responder };
            role.Members.Add(new SimpleSecurityMemberMessage { Id = AdministratorId });
            message.Roles.Add(role);
            return dispatcher.ExecuteSync<FlowResponse>("StartFlow", message);
        }

        [Fact]
        public void ClientStartsAFlowListsItsTaskRespondsAndTheFlowEnds()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version);

            FlowStepMessage task = dispatcher.ExecuteSync<List<FlowStepMessage>>("GetFlowWaitingSteps", new FlowRequest { FlowId = flow.FlowId }).Single();
            Assert.Equal("Review", task.Name);
            Assert.Equal(AdministratorId, dispatcher.ExecuteSync<FlowMessage>("GetFlowInfo", new FlowRequest { FlowId = flow.FlowId }).StarterUser);
            dispatcher.ExecuteSync("Respond", new TaskMessage { FlowId = flow.FlowId, FlowStepId = task.FlowStepId, FlowStepToId = task.StepTos.Single().FlowStepToId, ResponseKey = "OK", SessionId = session }, typeof(Qframework.BackEnd.Messages.VoidResponse));
            // Respond only queues the thread. The engine's queue is then processed in this process
            // so the flow reaches its end.
            new EngineAction().ProcessQueuedThreads();

            List<FlowThreadMessage> threads = dispatcher.ExecuteSync<List<FlowThreadMessage>>("GetFlowThreads", new FlowRequest { FlowId = flow.FlowId });
            Assert.Equal(ThreadStatus.Ended, threads.Single().Status);
            Assert.Equal("501", dispatcher.ExecuteSync<List<DataMessage>>("GetFlowData", new FlowRequest { FlowId = flow.FlowId }).Single(d => d.Name == "Result").Values.Single());
        }

        [Fact]
        public void AttachmentUploadedIsDownloadedBackByteForByteAndVersionedOnCheckIn()
        {
            Guid userTask;
            var version = TemplateVersionBuilder.Standard(out userTask);
            version.Save();
            FlowResponse flow = Start(version);
            // There are 70000 bytes, more than 64 KB. The byte cast wraps, so for example i = 40
            // gives 280, which is stored as 24.
            var content = Enumerable.Range(0, 70000).Select(i => (byte)(i * 7)).ToArray();

            Guid id = dispatcher.ExecuteSync<Guid>("UploadNewAttachment", new AttachmentMessage { FlowId = flow.FlowId, Name = "report.bin", Content = content, SessionId = session });
            var request = new AttachmentRequest { FlowId = flow.FlowId, AttachId = id, SessionId = session };
            Assert.Equal(content, dispatcher.ExecuteSync<AttachmentResponse>("DownloadAttachment", request).Content);

            // The attachment is checked out before new content is uploaded to it.
            dispatcher.ExecuteSync<AttachmentMessageBase>("CheckOutAttachment", request);
            dispatcher.ExecuteSync("UploadAttachment", new AttachmentMessage { FlowId = flow.FlowId, AttachId = id, Content = new byte[] { 1, 2, 3 }, SessionId = session }, typeof(Qframework.BackEnd.Messages.VoidResponse));
            // Checking in stores the new content as version 2.
            Assert.Equal(2, dispatcher.ExecuteSync<AttachmentMessageBase>("CheckInAttachment", request).AttachVersion);
            Assert.Equal(new byte[] { 1, 2, 3 }, dispatcher.ExecuteSync<AttachmentResponse>("DownloadAttachment", request).Content);
            request.AttachVersion = 1;
            // With version 1 requested, the original 70000 bytes come back unchanged.
            Assert.Equal(content, dispatcher.ExecuteSync<AttachmentResponse>("DownloadAttachment", request).Content);
        }
    }
}
