/*
 * Answers task-load, flow-load, dispersion and stage-tracking statistics by delegating to a
 * StatisticsAction. The action is constructed anew from the gateway's ActionId on each call. Most
 * methods pass the request object unchanged. Three methods extract PackageId and two extract
 * FlowId before calling, so any other fields on those requests are not forwarded.
 */
using Fennorix.BackEnd.BusinessActions.Statistics;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Messages.Statistics;
using Qframework.BackEnd.Messages;
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages;
using Fennorix.BusinessLayer.Messages.Templates;


namespace Fennorix.Backend.BusinessActionsGateway.Statistics
{
    public class StatisticsActionGateway : BaseGateway
    {
        /// <summary>
        /// Constructed on every access; each public method reads it once, so each call uses its own
        /// instance.
        /// </summary>
        StatisticsAction StatisticsAction
        {
            get
            {
                return new StatisticsAction(ActionId);
            }
        }

		public List<UserTaskLoadResponse> GetMySubstiutionsTaskLoad(PackageStatsRequest req)
		{
			// Only PackageId is forwarded; the PackageStatsRequest wrapper stops here.
			return StatisticsAction.GetMySubstiutionsTaskLoadByPackageId(req.PackageId);
		}

		public List<FlowLoadResponse> GetFlowLoadByStatus(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetFlowLoadByStatus(req);
		}

		public List<FlowLoadResponse> GetFlowLoadByFlag(FlowLoadByFlagStatsRequest req)
		{
			return StatisticsAction.GetFlowLoadByFlag(req);
		}

		/// <summary>
		/// The same message type serves as both request and result.
		/// </summary>
		public ActivityChartMessage GetActivityChart(ActivityChartMessage req)
		{
			return StatisticsAction.GetActivityChart(req);
		}

		public List<UserTaskLoadResponse> GetMyManagedTaskLoad(PackageStatsRequest req)
		{
			// Like the substitutions query, this narrows the request to its PackageId.
			return StatisticsAction.GetMyManagedTaskLoadByPackageId(req.PackageId);
		}

		public UserTaskLoadResponse GetUserTaskLoadByStatus(UserStatsRequest req)
		{
			return StatisticsAction.GetUserTaskLoadByStatus(req);
		}

		public List<UserTaskLoadResponse> GetPackageTaskLoad(PackageStatsRequest req)
		{
			// Uses only PackageId, so other request fields cannot influence the result.
			return StatisticsAction.GetPackageTaskLoadById(req.PackageId);
		}

		public DispersionChartMessage GetPackageFlowTimeDispersion(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetPackageFlowTimeDispersion(req);
		}

		public DispersionChartMessage GetPackageTasksTimeDispersion(TaskStatsRequest req)
		{
			return StatisticsAction.GetPackageTasksTimeDispersion(req);
		}

		public List<TemplateTaskResponse> GetPackageTasksByUser(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetPackageTasksByUser(req);
		}

		public List<TemplateUserTaskResponse> GetTasksByUser(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetTasksByUser(req);
		}

		public StageTrackingResponse GetFlowTracking(FlowRequest req)
		{
			// Only FlowId reaches the action and one tracking response comes back.
			return StatisticsAction.GetFlowTrackingById(req.FlowId);
		}

		public List<StageTrackingResponse> GetFlowTrackingByStage(FlowRequest req)
		{
			// Same FlowId extraction, but the action returns a list of tracking responses.
			return StatisticsAction.GetFlowTrackingByStageByFlowId(req.FlowId);
		}

		public List<FlowLoadByStageResponse> GetActiveFlowsByStage(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetActiveFlowsByStage(req);
		}

		public List<StageTrackingResponse> GetFlowAverageTimeByStage(TimeIntervalStatsRequest req)
		{
			return StatisticsAction.GetFlowAverageTimeByStage(req);
		}

		public List<StageDispersionResponse> GetFlowTimeByStageDispersion(TemplateStageRequest req)
		{
			return StatisticsAction.GetFlowTimeByStageDispersion(req);
		}
    }
}
