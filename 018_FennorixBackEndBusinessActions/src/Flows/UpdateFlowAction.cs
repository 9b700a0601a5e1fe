using System;
using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;

namespace Fennorix.BackEnd.BusinessActions.Flows
{
    /// <summary>
    /// Edits of started flows, and starts without a session (by a guest or a service).
    /// </summary>
    public class UpdateFlowAction : FlowActionBase
    {
        public UpdateFlowAction()
        {
        }

        public UpdateFlowAction(Guid actionId) : base(actionId)
        {
        }

        /// <summary>
        /// Writes the name, description and data of the flow message to the flow.
        /// </summary>
        public FlowResponse UpdateEditFlow(UpdateEditFlowRequest req)
        {
            req.FlowMessage.FlowId = req.FlowId;
            new FlowAction(ActionGuid).EditFlowAsync(req.FlowMessage).GetAwaiter().GetResult();
            FlowMessage flow = new FlowAction(ActionGuid).GetFlowInfoById(req.FlowId);
            return new FlowResponse { FlowId = flow.FlowId, FlowCorrelativeId = flow.FlowCorrelativeId, FlowName = flow.FlowName };
        }

        public FlowMessage GetEditFlow(FlowRequest req)
        {
            return new FlowAction(ActionGuid).GetFlowInfoById(req.FlowId);
        }

        /// <summary>
        /// Starts a flow with no starter user, in the default tenant.
        /// </summary>
        public Task<FlowResponse> StartFlowWithoutSessionAsync(FlowMessage req)
        {
            return new FlowAction(ActionGuid).StartFlowAsync(req);
        }
    }
}
