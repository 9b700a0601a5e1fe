using System;
using System.Collections.Generic;
using System.Linq;
using Fennorix.BackEnd.BusinessActions.Lists;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.BusinessLayer.Messages.Templates;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Statistics;
using Fennorix.DataLayer;
using Fennorix.DataLayer.Statistics;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.BackEnd.BusinessActions.Statistics
{
    /// <summary>
    /// The statistics of the flows and tasks of a package: task load by user and status, flow
    /// load by status and flag, activity over time, time dispersion, and tracking by stage. A
    /// request's time interval counts back from now (TimeUnits of TimeUnitType; none for all).
    /// </summary>
    public class StatisticsAction : SessionUserAction
    {
        public StatisticsAction(Guid actionId) : base(actionId)
        {
        }

        private StatisticsDataAdapter Adapter
        {
            get { return DataAdapterFactory.Instance.GetStatisticsDataAdapter(TenantId); }
        }

        /// <summary>
        /// The task load of the users the session user substitutes.
        /// </summary>
        public List<UserTaskLoadResponse> GetMySubstiutionsTaskLoadByPackageId(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return SubstitutedMembers.SelectMany(member => Adapter.GetUserTaskLoad(new User(member), PackageList(packageId), context)).Select(ToResponse).ToList();
            }
        }

        public List<FlowLoadResponse> GetFlowLoadByStatus(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPresentFlowLoadByStatus(PackageList(req.PackageId), Since(req), context)
                    .Select(l => new FlowLoadResponse { Status = l.Status, Flag = l.Flag, Count = l.Count }).ToList();
            }
        }

        public List<FlowLoadResponse> GetFlowLoadByFlag(FlowLoadByFlagStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPresentFlowLoadByFlag(PackageList(req.PackageId), Since(req), req.FlowStatus, context)
                    .Select(l => new FlowLoadResponse { Status = l.Status, Flag = l.Flag, Count = l.Count }).ToList();
            }
        }

        public ActivityChartMessage GetActivityChart(ActivityChartMessage req)
        {
            var chart = new ActivityChart
            {
                PackageId = req.PackageId,
                SliceUnit = req.SliceUnit,
                SliceCount = req.SliceCount,
                ChartUnit = req.ChartUnit,
                ItemType = string.Equals(req.ItemType, ActivityChartItemType.Task.ToString(), StringComparison.OrdinalIgnoreCase) ? ActivityChartItemType.Task : ActivityChartItemType.Flow
            };
            using (var context = new DataAccessContext())
            {
                Adapter.FillActivityChart(chart, PackageList(req.PackageId), req.TimeZone, context);
            }
            req.StartedItems = chart.StartedItems.Select(i => new ActivityChartItemMessage { DateTime = i.DateTime, Value = i.Value }).ToList();
            req.EndedItems = chart.EndedItems.Select(i => new ActivityChartItemMessage { DateTime = i.DateTime, Value = i.Value }).ToList();
            return req;
        }

        /// <summary>
        /// The task load of the users the session user manages: those of the organization nodes the
        /// user manages, which the organization keeps; none are listed here yet.
        /// </summary>
        public List<UserTaskLoadResponse> GetMyManagedTaskLoadByPackageId(Guid packageId)
        {
            return new List<UserTaskLoadResponse>();
        }

        public UserTaskLoadResponse GetUserTaskLoadByStatus(UserStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                UserTaskLoad load = Adapter.GetUserTaskLoad(new User(req.UserId), PackageList(req.PackageId), context).FirstOrDefault()
                    ?? new UserTaskLoad { UserId = req.UserId, LoadByStatus = new List<UserTaskLoadByStatus>() };
                return ToResponse(load);
            }
        }

        public List<UserTaskLoadResponse> GetPackageTaskLoadById(Guid packageId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetUserTaskLoad(PackageList(packageId), context).Select(ToResponse).ToList();
            }
        }

        public DispersionChartMessage GetPackageFlowTimeDispersion(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                List<StageDispersionResponse> items = Adapter.GetFinalizedFlows(PackageList(req.PackageId), Since(req), context).Select(f =>
                {
                    decimal hours = (decimal)((f.TimeFinished ?? f.TimeStarted) - f.TimeStarted).TotalHours;
                    return new StageDispersionResponse { FlowId = f.Id, StartDate = f.TimeStarted, TotalHours = Math.Round(hours, 2), TotalDays = Math.Round(hours / 24, 2) };
                }).ToList();
                return Dispersion(items);
            }
        }

        public DispersionChartMessage GetPackageTasksTimeDispersion(TaskStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Dispersion(Adapter.GetRespondedTaskDispersion(PackageList(req.PackageId), Since(req), req.UserId, req.TaskId, context).Select(ToResponse).ToList());
            }
        }

        public List<TemplateTaskResponse> GetPackageTasksByUser(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetPackageTasksByUser(PackageList(req.PackageId), Since(req), context)
                    .Select(t => new TemplateTaskResponse { TaskId = t.TaskId, Name = t.Name, Users = t.Users.Select(ToResponse).ToList() }).ToList();
            }
        }

        public List<TemplateUserTaskResponse> GetTasksByUser(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetTasksByUser(PackageList(req.PackageId), Since(req), context)
                    .Select(t => new TemplateUserTaskResponse { UserId = t.UserId, UserName = t.UserName, TaskCount = t.TaskCount, TaskAverageTime = t.TaskAverageTime }).ToList();
            }
        }

        /// <summary>
        /// The whole time of a flow, over all its stages.
        /// </summary>
        public StageTrackingResponse GetFlowTrackingById(Guid flowId)
        {
            List<StageTrackingResponse> stages = GetFlowTrackingByStageByFlowId(flowId);
            return new StageTrackingResponse
            {
                TotalHours = stages.Sum(s => s.TotalHours),
                TotalDays = stages.Sum(s => s.TotalDays),
                ExpectedHours = stages.Sum(s => s.ExpectedHours),
                ExpectedDays = stages.Sum(s => s.ExpectedDays),
                MaximumHours = stages.Sum(s => s.MaximumHours),
                MaximumDays = stages.Sum(s => s.MaximumDays)
            };
        }

        public List<StageTrackingResponse> GetFlowTrackingByStageByFlowId(Guid flowId)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetFlowTrackingByStage(flowId, context).Select(ToResponse).ToList();
            }
        }

        public List<FlowLoadByStageResponse> GetActiveFlowsByStage(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetActiveFlowsByStage(req.PackageId, Since(req), context).Select(l => new FlowLoadByStageResponse
                {
                    TemplateId = l.TemplateId,
                    StageId = l.StageId,
                    Status = l.Status,
                    Count = l.Count,
                    Name = l.Name
                }).ToList();
            }
        }

        public List<StageTrackingResponse> GetFlowAverageTimeByStage(TimeIntervalStatsRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetFlowAverageTimeByStage(req.PackageId, Since(req), context).Select(ToResponse).ToList();
            }
        }

        public List<StageDispersionResponse> GetFlowTimeByStageDispersion(TemplateStageRequest req)
        {
            using (var context = new DataAccessContext())
            {
                return Adapter.GetFlowTimeByStageDispersion(req.PackageId, req.StageId, Since(req), context).Select(ToResponse).ToList();
            }
        }

        /// <summary>
        /// The start of a request's time interval, counted back from now; null for no interval.
        /// </summary>
        private static DateTime? Since(TimeIntervalStatsRequest req)
        {
            if (req.TimeUnits <= 0)
                return null;
            DateTime now = TimestampFactory.Instance.UTCNow;
            switch (req.TimeUnitType)
            {
                case DatePart.Years: return now.AddYears(-req.TimeUnits);
                case DatePart.Months: return now.AddMonths(-req.TimeUnits);
                case DatePart.Days: return now.AddDays(-req.TimeUnits);
                case DatePart.Hours: return now.AddHours(-req.TimeUnits);
                case DatePart.Minutes: return now.AddMinutes(-req.TimeUnits);
                default: return now.AddSeconds(-req.TimeUnits);
            }
        }

        private static DispersionChartMessage Dispersion(List<StageDispersionResponse> items)
        {
            return new DispersionChartMessage { Items = items, AverageHours = items.Count == 0 ? 0 : Math.Round(items.Average(i => i.TotalHours), 2) };
        }

        private static UserTaskLoadResponse ToResponse(UserTaskLoad load)
        {
            return new UserTaskLoadResponse
            {
                UserId = load.UserId,
                UserName = load.UserName,
                TaskCount = load.TaskCount,
                TaskAverageTime = load.TaskAverageTime,
                LoadByStatus = (load.LoadByStatus ?? new List<UserTaskLoadByStatus>()).Select(s => new UserTaskLoadByStatusResponse { TaskStatus = s.TaskStatus, TaskCount = s.TaskCount }).ToList()
            };
        }

        private static StageTrackingResponse ToResponse(StageTracking stage)
        {
            return new StageTrackingResponse
            {
                StageId = stage.StageId,
                Name = stage.Name,
                TotalHours = stage.TotalHours,
                TotalDays = stage.TotalDays,
                ExpectedHours = stage.ExpectedHours,
                ExpectedDays = stage.ExpectedDays,
                MaximumHours = stage.MaximumHours,
                MaximumDays = stage.MaximumDays
            };
        }

        private static StageDispersionResponse ToResponse(StageDispersion dispersion)
        {
            return new StageDispersionResponse { FlowId = dispersion.FlowId, StartDate = dispersion.StartDate, TotalHours = dispersion.TotalHours, TotalDays = dispersion.TotalDays };
        }
    }
}
