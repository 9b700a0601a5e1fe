using System;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Fennorix.DataLayer;
using Qframework.Common.DataLayer;
using Xunit;

namespace Fennorix.Flows.Tests
{
    [Collection("Host")]
    public class EngineFailureTests
    {
        private static readonly Guid TenantId = new Guid("8f1c2d3e-0000-4000-8000-000000000001");

        /// <summary>
        /// The thread is read through the data adapter because its ErrorMessage is needed. Single
        /// holds because each of these flows runs one thread.
        /// </summary>
        private static FlowThread Thread(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return DataAdapterFactory.Instance.GetFlowThreadDataAdapter(TenantId).GetFlowThreads(flowId, context).Single();
            }
        }

        private static FlowStatus Status(Guid flowId)
        {
            return FlowRunTests.Run(id => new FlowAction(id).GetFlowStatusById(flowId));
        }

        [Fact]
        public void AFailedThreadIsMarkedOnceAndWaitsForItsRetryWhileTheOthersRun()
        {
            Guid userTask;
            var failing = TemplateVersionBuilder.Standard(out userTask);
            failing.Save();
            var other = TemplateVersionBuilder.Standard(out userTask);
            other.Save();
            FlowResponse broken = FlowRunTests.Start(failing, "150");
            FlowResponse fine = FlowRunTests.Start(other, "150");
            FlowRunTests.Respond(broken.FlowId, FlowRunTests.WaitingTask(broken.FlowId), "OK");
            FlowRunTests.Respond(fine.FlowId, FlowRunTests.WaitingTask(fine.FlowId), "OK");
            // The version loses its steps, so its flow's thread fails where it goes on.
            using (var context = new DataAccessContext())
            {
                // The steps are deleted after the task is answered, so the thread fails only when
                // the engine goes on from that task.
                DataAccessHelper.ExecuteNonQuery("DELETE FROM template_step WHERE version_id = @id", context, DataAccessHelper.CreateParameter(context, "id", failing.VersionId));
            }

            FlowRunTests.Run(id => new EngineAction(id).ProcessQueuedThreads());
            // The queue is processed twice. The single error line below shows that the second pass
            // neither runs the failed thread again nor adds a second error.
            FlowRunTests.Run(id => new EngineAction(id).ProcessQueuedThreads());

            FlowThread thread = Thread(broken.FlowId);
            Assert.Equal(ThreadStatus.Failed, thread.ThreadStatus);
            Assert.Single(thread.ErrorMessage.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries));
            // The other flow finishes even though its neighbour's thread failed.
            Assert.Equal(FlowStatus.Finalized, Status(fine.FlowId));

            // With its steps back, the retry queues the thread again, which goes on from its answered task to the flow's end.
            failing.Save();
            FlowRunTests.Run(id => { new OperationAction(id).RetryThreadExecutionById(broken.FlowId, thread.Id); return 0; });
            FlowRunTests.Run(id => new EngineAction(id).ProcessQueuedThreads());
            thread = Thread(broken.FlowId);
            Assert.Equal(ThreadStatus.Ended, thread.ThreadStatus);
            // A successful retry leaves the error message empty.
            Assert.Equal("", thread.ErrorMessage.ToString());
            Assert.Equal(FlowStatus.Finalized, Status(broken.FlowId));
        }
    }
}
