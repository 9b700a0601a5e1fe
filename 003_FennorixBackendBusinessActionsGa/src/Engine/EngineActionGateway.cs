using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Engine
{
    /// <summary>
    /// Gateway to the engine's queueing and processing actions.
    /// </summary>
    public class EngineActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to interact with the engine
        /// </summary>
        private EngineAction EngineAction
        {
            // Unlike the other actions, EngineAction is built without ActionId. Where an action id
            // is needed, it is passed per call, as in FinalizeFlowThread.
            get { return new EngineAction(); }
        }

        /// <summary>
        /// Adds process flowthread request to engine queue.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse QueueProcessFlowThread(FlowThreadRequest req)
        {
            return EngineAction.QueueProcessFlowThread(req);
        }

        /// <summary>
        /// Adds StartProcess request to engine queue.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse QueueProcessFlow(FlowRequestWithTenant req)
        {
            return EngineAction.QueueProcessFlow(req);
        }

        /// <summary>
        /// Start processing a flow event.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse ProcessFlowEvent(FlowEventRequest req)
        {
            return EngineAction.ProcessFlowEvent(req);
        }

        /// <summary>
        /// Start processing flowthread.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse ProcessFlowThread(FlowThreadRequest req)
        {
            return EngineAction.ProcessFlowThread(req);
        }

        /// <summary>
        /// Finalize flowthread after process has been executed.
        /// </summary>
        /// <param name="req"></param>
        public void FinalizeFlowThread(FlowThreadRequest req)
        {
            // ActionId is passed explicitly because the EngineAction instance does not carry it.
            // TenantId comes from the request.
            EngineAction.FinalizeFlowThreadById(req.FlowId, req.ThreadId, req.TenantId, ActionId);
        }

        /// <summary>
        /// After finishing current flow, instruct engine to continue a specific thread
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse QueueProcessFlowThreadAfterProcessingCurrentFlow(FlowThreadQueueRequest req)
        {
            // Queues the given thread to run after the current flow has been processed, rather
            // than running it now.
            return EngineAction.QueueProcessFlowThreadAfterProcessingCurrentFlow(req);
        }

        /// <summary>
        /// Processes flowthread if flow is not busy, otherwise adds flowthread to queue.
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse ProcessFlowThreadOrQueueIfBusy(FlowThreadRequest req)
        {
            // The choice between processing the thread now and queueing it is made by the action,
            // based on whether the flow is busy.
            return EngineAction.ProcessFlowThreadOrQueueIfBusy(req);
        }
    }
}
