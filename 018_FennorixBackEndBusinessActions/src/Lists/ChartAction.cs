using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Messages.Lists;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Lists;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Lists
{
    /// <summary>
    /// The series of charts over the lists of a package: the request's measure aggregated over the
    /// rows of each combination of its dimensions. The "My" charts count the session user's own
    /// rows; the "Current" charts the current rows only.
    /// </summary>
    public class ChartAction : SessionUserAction
    {
        public ChartAction(Guid actionId) : base(actionId)
        {
        }

        public List<ChartResponse> GetMyTemplateProductionVersionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.TemplateVersions, req, false, false);
        }

        public List<ChartResponse> GetMyFlowChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Flows, req, true, false);
        }

        public List<ChartResponse> GetMyFlowTaskChart(ChartRequest req)
        {
            // Tasks and notifications share the step sources and are told apart by the kind name
            // passed.
            return GetChart(PackageListSource.StepsTo("Task"), req, true, false);
        }

        public List<ChartResponse> GetMyFlowActionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.ActionsTo, req, true, false);
        }

        public List<ChartResponse> GetMyFlowNotificationChart(ChartRequest req)
        {
            return GetChart(PackageListSource.StepsTo("Notification"), req, true, false);
        }

        public List<ChartResponse> GetMyCurrentFlowTaskChart(ChartRequest req)
        {
            return GetChart(PackageListSource.StepsTo("Task"), req, true, true);
        }

        public List<ChartResponse> GetMyCurrentFlowActionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.ActionsTo, req, true, true);
        }

        public List<ChartResponse> GetFlowChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Flows, req, false, false);
        }

        public List<ChartResponse> GetCurrentFlowTaskChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Steps("Task"), req, false, true);
        }

        public List<ChartResponse> GetFlowTaskChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Steps("Task"), req, false, false);
        }

        public List<ChartResponse> GetCurrentFlowTaskToChart(ChartRequest req)
        {
            return GetChart(PackageListSource.StepsTo("Task"), req, false, true);
        }

        public List<ChartResponse> GetFlowTaskToChart(ChartRequest req)
        {
            return GetChart(PackageListSource.StepsTo("Task"), req, false, false);
        }

        public List<ChartResponse> GetFlowNotificationChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Steps("Notification"), req, false, false);
        }

        public List<ChartResponse> GetFlowNotificationToChart(ChartRequest req)
        {
            return GetChart(PackageListSource.StepsTo("Notification"), req, false, false);
        }

        public List<ChartResponse> GetCurrentFlowActionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Actions, req, false, true);
        }

        public List<ChartResponse> GetFlowActionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.Actions, req, false, false);
        }

        public List<ChartResponse> GetCurrentFlowActionToChart(ChartRequest req)
        {
            return GetChart(PackageListSource.ActionsTo, req, false, true);
        }

        public List<ChartResponse> GetFlowActionToChart(ChartRequest req)
        {
            return GetChart(PackageListSource.ActionsTo, req, false, false);
        }

        public List<ChartResponse> GetTemplateProductionVersionChart(ChartRequest req)
        {
            return GetChart(PackageListSource.TemplateVersions, req, false, false);
        }

        /// <summary>
        /// mine limits the rows to the session user's own; currentOnly limits them to current rows.
        /// No other setting differs between the public chart methods.
        /// </summary>
        private List<ChartResponse> GetChart(PackageListSource source, ChartRequest req, bool mine, bool currentOnly)
        {
            // Missing filters become an empty list; a missing filter expression stays null.
            var constraints = new PackageListConstraints
            {
                PackageList = PackageList(req.PackageId),
                UserId = mine ? UserId : Guid.Empty,
                CurrentOnly = currentOnly,
                FilterConditions = ListMessageConverter.ToEntities(req.Filters) ?? new List<ListFilterCondition>(),
                FilterExpression = ListMessageConverter.ToEntity(req.FilterExpression)
            };
            // Dimensions are sent by column id. A request without dimensions sends an empty list.
            List<string> dimensions = (req.Dimensions ?? new List<ColumnDescriptionBase>()).Select(d => d.Id).ToList();
            using (var context = new DataAccessContext())
            {
                // A request without a measure passes a null measure id. Each data row becomes one
                // response, with its dimensions kept in the adapter's order.
                return DataAdapterFactory.Instance.GetChartDataAdapter(TenantId)
                    .GetChartData(source, constraints, req.Measure == null ? null : req.Measure.Id, req.Aggregation, dimensions, context)
                    .Select(data => new ChartResponse
                    {
                        Measure = ToResponse(data.Measure),
                        Dimensions = data.Dimensions.Select(ToResponse).ToList()
                    }).ToList();
            }
        }

        /// <summary>
        /// The data type goes by full name, e.g. "System.Int32"; an item without a type sends null.
        /// </summary>
        private static ChartResponse.ChartResponseItem ToResponse(ChartDataItem item)
        {
            return new ChartResponse.ChartResponseItem { Key = item.Key, Text = item.Text, DataType = item.DataType == null ? null : item.DataType.FullName };
        }
    }
}
