using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.Web.SessionManagement;

namespace Fennorix.Web.Services
{
    /// <summary>
    /// The flow, task and work-queue operations of the Backend API, called as the caller's session.
    /// </summary>
    public static class FlowInfo
    {
        public static void FinalizeWaitingSteps(FlowStepOperationRequest request)
        {
            WebSessionManager.Connector.Put("FinalizeWaitingSteps", request);
        }

        public static void FinalizeFlow(Guid flowId)
        {
            WebSessionManager.Connector.Put("FinalizeFlow", new FlowRequest(flowId));
        }

        public static Fennorix.BusinessLayer.Messages.Flows.FlowStepMessage GetFlowStep(FlowStepRequest request)
        {
            return WebSessionManager.Connector.Put<Fennorix.BusinessLayer.Messages.Flows.FlowStepMessage>("GetFlowStep", request);
        }

        /// <summary>
        /// The back end hands the task to one user a call: one call for each addressee.
        /// </summary>
        public static void DelegateTask(Fennorix.BusinessLayer.Messages.Engine.DelegationRequest request)
        {
            // The same request object is sent once per addressee, with DelegateUserId overwritten
            // each time. After the loop it holds the last addressee, and an empty Addressees list
            // sends nothing.
            foreach (Guid addressee in request.Addressees)
            {
                request.DelegateUserId = addressee;
                // The Guid each call returns is discarded.
                WebSessionManager.Connector.Put<Guid>("DelegateTask", request);
            }
        }

        public static List<Fennorix.BusinessLayer.Messages.Flows.FlowStepMessage> GetFlowWaitingSteps(FlowRequest request)
        {
            // Only the flow id of the request is passed, as the flowId parameter of a GET. Its
            // other fields are not sent.
            return WebSessionManager.Connector.Get<List<Fennorix.BusinessLayer.Messages.Flows.FlowStepMessage>>("GetFlowWaitingSteps", new { flowId = request.FlowId });
        }

        public static void CheckOutTask(WorkQueueTaskRequest request)
        {
            WebSessionManager.Connector.Put("CheckOutTask", request);
        }

        public static void CheckInTask(WorkQueueTaskRequest request)
        {
            WebSessionManager.Connector.Put("CheckInTask", request);
        }
    }
}
