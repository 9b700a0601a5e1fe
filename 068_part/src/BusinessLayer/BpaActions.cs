using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Fennorix.Application.Bpa.BusinessLayer.Interfaces;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.Common;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Client.Session;

namespace Fennorix.Application.Bpa.BusinessLayer
{
    /// <summary>
    /// The BPA's operations, as operations of the host the tool is logged on to.
    /// </summary>
    public class BpaActions : IBpaActions
    {
        public List<Flow> GetFlows(PackageListRequest request, out int totalElements)
        {
            // The caller's request is changed in place to carry the current session.
            request.SessionId = ToolSession.Session.SessionId;
            ListResponse response = ToolSession.Dispatcher.ExecuteSync<ListResponse>("GetFlows", request);
            // The count the host reports, which need not equal the rows returned here.
            totalElements = response.RecordsCount;
            return response.ListData.Rows.Cast<DataRow>().Select(Flow.FromRow).ToList();
        }

        public List<FlowThreadMessage> GetFlowThreads(FlowRequest request)
        {
            request.SessionId = ToolSession.Session.SessionId;
            List<FlowThreadMessage> threads = ToolSession.Dispatcher.ExecuteSync<List<FlowThreadMessage>>("GetFlowThreads", request);
            // Steps are fetched once for the whole flow and matched to threads by id.
            List<FlowStepMessage> steps = ToolSession.Dispatcher.ExecuteSync<List<FlowStepMessage>>("GetFlowSteps", new FlowStepsRequest { FlowId = request.FlowId, SessionId = request.SessionId });
            // Only a Paused flow status counts as held.
            bool held = ToolSession.Dispatcher.ExecuteSync<FlowStatus>("GetFlowStatus", request) == FlowStatus.Paused;
            foreach (FlowThreadMessage thread in threads)
            {
                // A thread whose current step is not found gets an empty step, so CurrentStep is
                // never null.
                thread.CurrentStep = steps.Find(step => step.FlowStepId == thread.CurrentStepId) ?? new FlowStepMessage();
                thread.ThreadStatus = Shown(thread.Status, held);
            }
            return threads;
        }

        public void PerformOperationOnThreads(ThreadOperationRequest request)
        {
            request.SessionId = ToolSession.Session.SessionId;
            ToolSession.Dispatcher.ExecuteSync("PerformOperationOnThreads", request, typeof(VoidResponse));
        }

        /// <summary>
        /// The status the BPA shows for a thread the engine runs: a thread that did not end is on
        /// hold while its flow is paused.
        /// </summary>
        private static ThreadStatus Shown(ThreadStatus status, bool held)
        {
            // Ended and Finished become Completed, and Finalized and Cancelled become Cancelled,
            // whether or not the flow is held. Any other status becomes OnHold while the flow is
            // held; otherwise the failure kinds become OnError and the rest Waiting.
            switch (status)
            {
                case ThreadStatus.Ended:
                case ThreadStatus.Finished:
                    return ThreadStatus.Completed;
                case ThreadStatus.Finalized:
                case ThreadStatus.Cancelled:
                    return ThreadStatus.Cancelled;
                case ThreadStatus.Failed:
                case ThreadStatus.Error:
                case ThreadStatus.AbortedError:
                    return held ? ThreadStatus.OnHold : ThreadStatus.OnError;
                default:
                    return held ? ThreadStatus.OnHold : ThreadStatus.Waiting;
            }
        }
    }
}
