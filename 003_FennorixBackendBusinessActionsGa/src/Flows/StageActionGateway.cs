using Fennorix.BackEnd.BusinessActions.Flows;
using Fennorix.BusinessLayer.Messages.Flows;
using Qframework.BackEnd.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Flows
{
    /// <summary>
    /// Stage Action gateway
    /// </summary>
    public class StageActionGateway : BaseGateway
    {
        /// <summary>
        /// Class that contains methods to Update a Stage
        /// </summary>
        private StageAction StageAction
        {
            // A new StageAction is created on each access with the current ActionId.
            get { return new StageAction(ActionId); }
        }

        /// <summary>
        /// Updates the last alert with the read inform
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        public VoidResponse SetStageAlertAsRead(FlowStageToRequest req)
        {
            // Passes the request straight to the action. Which alert counts as the last one is
            // decided there.
            return StageAction.SetStageAlertAsRead(req);
        }
    }
}
