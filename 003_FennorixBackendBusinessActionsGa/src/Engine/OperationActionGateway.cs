using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Engine;
using Fennorix.BusinessLayer.Messages.Engine;
using Fennorix.BusinessLayer.Messages.Flows;

namespace Fennorix.Backend.BusinessActionsGateway.Engine
{
    /// <summary>
    /// Operation action gateway
    /// </summary>
    public class OperationActionGateway : BaseGateway
    {
        /// <summary>
        ///  Class that contains methods to make engine operations for a flow
        /// </summary>
        private OperationAction OperationAction
        {
            // A new OperationAction is created on each access with the current ActionId.
            get { return new OperationAction(ActionId); }
        }

        /// <summary>
        /// Pauses flow (stops all threads from executing until flow resume is called)
        /// </summary>
        /// <param name="req"></param>
        public void PauseFlow(FlowRequest req)
        {
            // Pause, resume and finalize read only FlowId from the request.
            OperationAction.PauseFlowById(req.FlowId);
        }

        /// <summary>
        /// Resumes flow (continues all paused threads so they can continue executing)
        /// </summary>
        /// <param name="req"></param>
        public void ResumeFlow(FlowRequest req)
        {
            OperationAction.ResumeFlowById(req.FlowId);
        }

        /// <summary>
        /// Finalize flow (cancel all threads not yet executed)
        /// </summary>
        public void FinalizeFlow(FlowRequest req)
        {
            OperationAction.FinalizeFlowById(req.FlowId);
        }

        /// <summary>
        /// Deletes a flow
        /// </summary>
        public void DeleteFlow(FlowRequest req)
        {
            // Takes the whole request, unlike the other operations, which pass FlowId alone.
            OperationAction.DeleteFlow(req);
        }

        /// <summary>
        /// Retries the execution of a thread
        /// </summary>
        /// <param name="req"></param>
        public void RetryThreadExecution(FlowThreadRequest req)
        {
            // A thread is identified by FlowId together with ThreadId.
            OperationAction.RetryThreadExecutionById(req.FlowId, req.ThreadId);
        }

        /// <summary>
        /// Steps back a thread to the before task endpoint
        /// </summary>
        /// <param name="req"></param>
        public void StepBackThread(FlowThreadRequest req)
        {
            // Blocks on the asynchronous step-back. Errors surface as the original exception.
            OperationAction.StepBackThreadAsync(req).GetAwaiter().GetResult();
        }

        /// <summary>
        /// Apply to finalize flowsteps that are not finalized and same threadid
        /// </summary>
        /// <param name="req"></param>
        public void FinalizeWaitingSteps(FlowStepOperationRequest req)
        {
            OperationAction.FinalizeWaitingSteps(req);
        }

        /// <summary>
        /// Return flow waiting steps
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public List<FlowStepMessage> GetFlowWaitingSteps(FlowRequest req)
        {
            // Waiting steps are looked up by FlowId only.
            return OperationAction.GetFlowWaitingStepsByFlowId(req.FlowId);
        }

        /// <summary>
        /// Steps back threads to the given step
        /// </summary>
        /// <param name="req"></param>
        public void StepBackThreadsToStep(FlowStepRequest req)
        {
            // Blocks on the asynchronous step-back of the threads. This call has no Async suffix
            // yet still returns an awaitable.
            OperationAction.StepBackThreadsToStep(req).GetAwaiter().GetResult();
        }
    }
}
