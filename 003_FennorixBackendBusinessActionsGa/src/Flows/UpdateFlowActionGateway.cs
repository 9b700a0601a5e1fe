using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// UpdateFlow Action gateway
    /// </summary>
    public class UpdateFlowActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to update Flow Actions info
        /// </summary>
        private UpdateFlowAction UpdateFlowAction
        {
            // A new UpdateFlowAction is created on each access with the current ActionId.
            get { return new UpdateFlowAction(ActionId); }
        }
        
        /// <summary>
        /// Updates an edit Flow
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowResponse UpdateEditFlow(UpdateEditFlowRequest req)
        {
            // Applies edits and returns a FlowResponse. FlowActionGateway.EditFlow, by contrast,
            // returns nothing.
            return UpdateFlowAction.UpdateEditFlow(req);
        }

        /// <summary>
        /// Returns an Flow Request for parameters
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowMessage GetEditFlow(FlowRequest req)
        {
            return UpdateFlowAction.GetEditFlow(req);
        }

        /// <summary>
        /// Starts a new Flow without a session
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public FlowResponse StartFlowWithoutSession(FlowMessage req)
        {
            // Blocks on the asynchronous start. This path starts a flow without a session, unlike
            // FlowActionGateway.StartFlow.
            return UpdateFlowAction.StartFlowWithoutSessionAsync(req).GetAwaiter().GetResult();
        }
    }
}
