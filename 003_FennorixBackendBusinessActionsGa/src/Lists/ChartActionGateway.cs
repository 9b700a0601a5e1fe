/*
 * Exposes chart queries as a thin layer over ChartAction. A caller passes a ChartRequest to any
 * public method, and the gateway builds a ChartAction from the inherited ActionId. It forwards the
 * request to the ChartAction method of the same name and returns the List<ChartResponse>
 * unchanged. Each method stands alone, so calls need no particular order.
 */
namespace Fennorix.Backend.BusinessActionsGateway.Lists
{
    using System.Collections.Generic;
    using Fennorix.BackEnd.BusinessActions.Lists;
    using Fennorix.BusinessLayer.Messages.Lists;

    public class ChartActionGateway : BaseGateway
    {
        /// <summary>
        /// Expression-bodied property, so each read runs new ChartAction(ActionId). Every gateway
        /// method therefore gets a fresh ChartAction built from the ActionId value at the moment of
        /// the call, and nothing built by one call is reused by the next.
        /// </summary>
        private ChartAction ChartAction => new ChartAction(ActionId);

        /// <summary>
        /// The gateway adds no validation, filtering or null checks: req, including a null one,
        /// reaches ChartAction as given, and the returned list or any exception comes straight
        /// back.
        /// </summary>
        public List<ChartResponse> GetMyTemplateProductionVersionChart(ChartRequest req)
        {
            return ChartAction.GetMyTemplateProductionVersionChart(req);
        }

        public List<ChartResponse> GetMyFlowChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowChart(req);
        }

        public List<ChartResponse> GetMyFlowTaskChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowTaskChart(req);
        }

        public List<ChartResponse> GetMyFlowActionChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowActionChart(req);
        }

        public List<ChartResponse> GetMyFlowNotificationChart(ChartRequest req)
        {
            return ChartAction.GetMyFlowNotificationChart(req);
        }

        public List<ChartResponse> GetMyCurrentFlowTaskChart(ChartRequest req)
        {
            return ChartAction.GetMyCurrentFlowTaskChart(req);
        }

        public List<ChartResponse> GetMyCurrentFlowActionChart(ChartRequest req)
        {
            return ChartAction.GetMyCurrentFlowActionChart(req);
        }

        public List<ChartResponse> GetFlowChart(ChartRequest req)
        {
            return ChartAction.GetFlowChart(req);
        }

        public List<ChartResponse> GetCurrentFlowTaskChart(ChartRequest req)
        {
            return ChartAction.GetCurrentFlowTaskChart(req);
        }

        public List<ChartResponse> GetFlowTaskChart(ChartRequest req)
        {
            return ChartAction.GetFlowTaskChart(req);
        }

        /// <summary>
        /// The this. qualifier makes no difference; it reads the same property and so also builds a
        /// new ChartAction.
        /// </summary>
        public List<ChartResponse> GetCurrentFlowTaskToChart(ChartRequest req)
        {
            return this.ChartAction.GetCurrentFlowTaskToChart(req);
        }

        public List<ChartResponse> GetFlowTaskToChart(ChartRequest req)
        {
            return ChartAction.GetFlowTaskToChart(req);
        }

        public List<ChartResponse> GetFlowNotificationChart(ChartRequest req)
        {
            return ChartAction.GetFlowNotificationChart(req);
        }

        public List<ChartResponse> GetFlowNotificationToChart(ChartRequest req)
        {
            return ChartAction.GetFlowNotificationToChart(req);
        }

        public List<ChartResponse> GetCurrentFlowActionChart(ChartRequest req)
        {
            return ChartAction.GetCurrentFlowActionChart(req);
        }

        public List<ChartResponse> GetFlowActionChart(ChartRequest req)
        {
            return ChartAction.GetFlowActionChart(req);
        }

        public List<ChartResponse> GetCurrentFlowActionToChart(ChartRequest req)
        {
            return ChartAction.GetCurrentFlowActionToChart(req);
        }

        public List<ChartResponse> GetFlowActionToChart(ChartRequest req)
        {
            return ChartAction.GetFlowActionToChart(req);
        }

        public List<ChartResponse> GetTemplateProductionVersionChart(ChartRequest req)
        {
            return ChartAction.GetTemplateProductionVersionChart(req);
        }
    }
}
