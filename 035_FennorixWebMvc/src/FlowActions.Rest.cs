using System.Threading.Tasks;
using Fennorix.BusinessLayer.Messages.Flows;

namespace Fennorix.Web.Mvc
{
    public partial class FlowActions
    {
        /// <summary>
        /// Starts a flow from the back end's flow message as the public services fill it in.
        /// </summary>
        public async Task<FlowResponse> StartFlowByMessage(FlowMessage flow)
        {
            return await SessionManager.Connector.PostAsync<FlowResponse>("StartFlow", flow);
        }
    }
}
