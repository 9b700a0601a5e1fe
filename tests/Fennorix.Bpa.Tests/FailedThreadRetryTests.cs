using System;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.Common;
using Qframework.BackEnd.BusinessActions;
using Qframework.Common.DataLayer;
using Qframework.Client.Session;
using Xunit;

namespace Fennorix.Bpa.Tests
{
    public partial class FlowAdministrationTests
    {
        /// <summary>
        /// The business actions read UserId and TenantId from pipeline variables keyed by the
        /// action id. Release runs in finally so a throwing operation leaves no entry behind.
        /// </summary>
        private static T Run<T>(Func<Guid, T> operation)
        {
            Guid actionId = Guid.NewGuid();
            var variables = BusinessActionPipelineVariables.AddNew(actionId);
            variables["UserId"] = ToolSession.Session.UserId.ToString();
            variables["TenantId"] = TenantId.ToString();
            try
            {
                return operation(actionId);
            }
            finally
            {
                BusinessActionPipelineVariables.Release(actionId);
            }
        }

        /// <summary>
        /// Writes the raw stored configuration of this instance's End step straight into the table.
        /// </summary>
        private void SetEndConfiguration(string configuration)
        {
            using (var context = new DataAccessContext())
            {
                DataAccessHelper.ExecuteNonQuery("UPDATE template_step SET configuration = @configuration WHERE version_id = @version AND name = 'End'", context,
                    DataAccessHelper.CreateParameter(context, "configuration", configuration), DataAccessHelper.CreateParameter(context, "version", versionId));
            }
        }

        [Fact]
        public void AFailedThreadHeldAndRetriedFromItsThreadsRunsOnFromTheStepThatFailed()
        {
            Guid flowId = Start();
            FlowStepMessage task = Run(id => new OperationAction(id).GetFlowWaitingStepsByFlowId(flowId)).Single();
            string endConfiguration;
            // Keeps the original End configuration so it can be put back before the retry.
            using (var context = new DataAccessContext())
            {
                endConfiguration = (string)DataAccessHelper.ExecuteScalar("SELECT configuration FROM template_step WHERE version_id = @version AND name = 'End'", context,
                    DataAccessHelper.CreateParameter(context, "version", versionId));
            }
            // The step after the answered task cannot be read, so the engine fails the thread there.
            SetEndConfiguration("broken");
            // The task is waited on synchronously. The 0 is returned only to fit Run's Func.
            Run(id => { new TaskAction(id).RespondAsync(new TaskMessage { FlowId = flowId, FlowStepId = task.FlowStepId, FlowStepToId = task.StepTos.Single().FlowStepToId, ResponseKey = "OK" }).Wait(); return 0; });
            // Queued threads run only when this call is made, so the failure becomes visible after
            // it.
            Run(id => new EngineAction(id).ProcessQueuedThreads());
            Assert.Equal(ThreadStatus.OnError, actions.GetFlowThreads(new FlowRequest(flowId)).Single().ThreadStatus);

            // The configuration is restored before Hold and Retry so the retried thread can read
            // the End step.
            SetEndConfiguration(endConfiguration);
            using (var form = new FlowThreadsForm(actions, TenantId, flowId, actions.GetFlowThreads(new FlowRequest(flowId))))
            {
                form.Show();
                Perform(form, ThreadOperationType.Hold);
                Perform(form, ThreadOperationType.Retry);
            }
            // After the retry the queue is processed again. The thread is then expected to run
            // through End and finalize the flow.
            Run(id => new EngineAction(id).ProcessQueuedThreads());
            Assert.Equal(FlowStatus.Finalized, Run(id => new FlowAction(id).GetFlowStatusById(flowId)));
        }
    }
}
