/*
 * Forwards template chart operations to TemplateChartAction, created from ActionId on every
 * property read. Operations come as My-prefixed forms keyed by a generic Guid item and as general
 * forms keyed by ChartId. Deletes build their own empty response, and the existence check returns
 * the action's bool.
 */
using System;
using System.Collections.Generic;
using Fennorix.BackEnd.BusinessActions.Templates;
using Fennorix.BusinessLayer.Messages.Templates;
using Qframework.BackEnd.Messages;
using Qframework.BusinessLayer.Messages;

namespace Fennorix.Backend.BusinessActionsGateway.Templates
{
    public class TemplateChartActionGateway : BaseGateway
    {
        /// <summary>
        /// Public, unlike the action properties in the other gateways, yet it still builds a new
        /// TemplateChartAction on every read. Outside callers therefore also get a fresh instance
        /// each time.
        /// </summary>
        public TemplateChartAction TemplateChartAction { get { return new TemplateChartAction(ActionId); } }

        public List<TemplateChartMessage> GetMyTemplateCharts(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetMyTemplateCharts(req);
        }

        public TemplateChartRequestResponse UpdateMyTemplateChart(TemplateChartMessage req)
        {
            return TemplateChartAction.UpdateMyTemplateChart(req);
        }

        /// <summary>
        /// The id comes from Item, and the VoidResponse is made locally after the action's delete.
        /// </summary>
        public VoidResponse DeleteMyTemplateChart(GenericItemRequest<Guid> req)
        {
            TemplateChartAction.DeleteMyTemplateChartById(req.Item);
            return new VoidResponse();
        }

        public TemplateChartMessage GetMyTemplateChart(GenericItemRequest<Guid> req)
        {
            return TemplateChartAction.GetMyTemplateChartById(req.Item);
        }

        public TemplateChartRequestResponse UpdateTemplateChart(TemplateChartMessage req)
        {
            return TemplateChartAction.UpdateTemplateChart(req);
        }

        /// <summary>
        /// Uses ChartId from the simple chart request, while the My-prefixed delete uses Item. The
        /// response is built here.
        /// </summary>
        public VoidResponse DeleteTemplateChart(SimpleTemplateChartRequest req)
        {
            TemplateChartAction.DeleteTemplateChartById(req.ChartId);
            return new VoidResponse();
        }

        /// <summary>
        /// Takes the full TemplateChartRequestResponse, but only ChartId is forwarded.
        /// </summary>
        public bool ExistsTemplateChart(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.ExistsTemplateChartById(req.ChartId);
        }

        public List<TemplateChartMessage> GetTemplateCharts(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetTemplateCharts(req);
        }

        public List<TemplateChartMessage> GetTemplateChartsRestrictedByPermissions(TemplateChartRequestResponse req)
        {
            return TemplateChartAction.GetTemplateChartsRestrictedByPermissions(req);
        }

        public TemplateChartMessage GetTemplateChart(SimpleTemplateChartRequest req)
        {
            return TemplateChartAction.GetTemplateChartById(req.ChartId);
        }

        /// <summary>
        /// Uses the same ChartId as GetTemplateChart above but calls the WithPermissions action
        /// method.
        /// </summary>
        public TemplateChartMessage GetTemplateChartWithPermissions(SimpleTemplateChartRequest req)
        {
            return TemplateChartAction.GetTemplateChartWithPermissionsById(req.ChartId);
        }

        public VoidResponse ImportTemplateChart(TemplateChartMessage req)
        {
            return TemplateChartAction.ImportTemplateChart(req);
        }
    }
}
