using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Statistics;
using Fennorix.Common;
using Fennorix.DataLayer.Lists;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Statistics
{
    /// <summary>
    /// The statistics of flows and tasks in portable SQL: loads by status, flag, user and stage,
    /// times and their dispersion, and activity over time. The provider-specific adapters give
    /// the SQL of a time difference in minutes.
    /// </summary>
    public class StatisticsDataAdapter : IStatisticsDataAdapter
    {
        /// <summary>
        /// The tasks (t), their steps (s) and flows (f).
        /// </summary>
        private const string TaskTables = "flow_step_to t JOIN flow_step s ON s.id = t.flow_step_id JOIN flow f ON f.id = s.flow_id";

        public Guid TenantId { get; set; }

        /// <summary>
        /// The aggregate (sum, avg, ...) of the minutes from lowerDate to greaterDate, two SQL
        /// expressions of dates.
        /// </summary>
        protected virtual string GetDateDifferenceAggregationInMinutes(string aggregationType, string lowerDate, string greaterDate)
        {
            // EPOCH of an interval is its length in seconds, so dividing by 60 gives minutes: a 1
            // h 30 min difference gives 5400 / 60 = 90.
            return aggregationType + "(EXTRACT(EPOCH FROM (" + greaterDate + " - " + lowerDate + ")) / 60)";
        }

        /// <summary>
        /// One row per open stage of the template's unfinished flows, counting the flows in it.
        /// Stages with no template_stage name get an empty name.
        /// </summary>
        public List<FlowLoadByStage> GetActiveFlowsByStage(Guid templateId, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            parameters.Add(DataAccessHelper.CreateParameter(context, "template", templateId));
            string sql = "SELECT st.stage_id, COALESCE(ts.name, ''), 0, COUNT(*) FROM flow_stage st JOIN flow f ON f.id = st.flow_id JOIN template_version tv ON tv.id = f.template_version_id LEFT JOIN template_stage ts ON ts.id = st.stage_id " +
                         "WHERE f.tenant_id = @tenant AND tv.template_id = @template AND f.time_finished IS NULL AND st.time_ended IS NULL" + Since("f.time_started", timeInterval) +
                         " GROUP BY st.stage_id, ts.name ORDER BY ts.name";
            // The query's third column is the constant 0, so every row carries the StageStatus
            // whose value is 0.
            return Read(sql, context, parameters, r => new FlowLoadByStage
            {
                TemplateId = templateId,
                StageId = r.GetGuid(0),
                Name = r.GetString(1),
                Status = (StageStatus)r.GetInt32(2),
                Count = r.GetInt64(3)
            });
        }

        /// <summary>
        /// The flows (or tasks) started and ended in each of the last SliceCount slices of time,
        /// counted in the time zone given.
        /// </summary>
        public void FillActivityChart(ActivityChart msg, List<Guid> packageList, string timeZone, DataAccessContext context)
        {
            string unit = SliceUnit(msg.SliceUnit);
            bool tasks = msg.ItemType == ActivityChartItemType.Task;
            string from = tasks ? TaskTables : "flow f";
            string started = tasks ? "s.time_started" : "f.time_started";
            string ended = tasks ? "t.time_responded" : "f.time_finished";
            string condition = "f.tenant_id = @tenant";
            // Both series use the same tables and tenant condition. Only the date column differs:
            // the step's start or the response for tasks, the flow's start or finish otherwise.
            msg.StartedItems = Activity(from, condition, started, unit, msg.SliceCount, packageList, timeZone, context);
            msg.EndedItems = Activity(from, condition, ended, unit, msg.SliceCount, packageList, timeZone, context);
        }

        private List<ActivityChartItem> Activity(string from, string condition, string date, string unit, int sliceCount, List<Guid> packageList, string timeZone, DataAccessContext context)
        {
            var parameters = Parameters(context, null);
            // A null or empty zone counts slices in UTC.
            parameters.Add(DataAccessHelper.CreateParameter(context, "zone", string.IsNullOrEmpty(timeZone) ? "UTC" : timeZone));
            // At least one slice, so the current one is always included.
            parameters.Add(DataAccessHelper.CreateParameter(context, "slices", Math.Max(sliceCount, 1)));
            // The unit only ever comes from SliceUnit, one of six fixed words, since it is spliced
            // into the SQL text.
            string slice = "date_trunc('" + unit + "', " + date + " AT TIME ZONE @zone)";
            string sql = "SELECT " + slice + ", COUNT(*) FROM " + from + " WHERE " + condition + " AND " + date + " IS NOT NULL AND " +
                         Packages(packageList, parameters, context) +
                         " AND " + slice + " > date_trunc('" + unit + "', now() AT TIME ZONE @zone) - @slices * interval '1 " + unit + "' GROUP BY 1 ORDER BY 1";
            return Read(sql, context, parameters, r => new ActivityChartItem { DateTime = r.GetDateTime(0), Value = Convert.ToInt32(r.GetInt64(1)) });
        }

        public List<StageTracking> GetFlowAverageTimeByStage(Guid templateId, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            parameters.Add(DataAccessHelper.CreateParameter(context, "template", templateId));
            // Stages still open are measured up to now.
            string sql = "SELECT st.stage_id, COALESCE(ts.name, ''), " + GetDateDifferenceAggregationInMinutes("AVG", "st.time_started", "COALESCE(st.time_ended, now())") +
                         " FROM flow_stage st JOIN flow f ON f.id = st.flow_id JOIN template_version tv ON tv.id = f.template_version_id LEFT JOIN template_stage ts ON ts.id = st.stage_id WHERE f.tenant_id = @tenant AND tv.template_id = @template" + Since("f.time_started", timeInterval) +
                         " GROUP BY st.stage_id, ts.name ORDER BY ts.name";
            return Read(sql, context, parameters, r => Tracking(r.GetGuid(0), r.GetString(1), Convert.ToDouble(r.GetValue(2), CultureInfo.InvariantCulture)));
        }

        public List<FlowLoad> GetPresentFlowLoadByStatus(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            string sql = "SELECT f.status, COUNT(*) FROM flow f WHERE f.tenant_id = @tenant AND " + Packages(packageList, parameters, context) +
                         Since("f.time_started", timeInterval) + " GROUP BY f.status ORDER BY f.status";
            return Read(sql, context, parameters, r => new FlowLoad { Status = (FlowStatus)r.GetInt32(0), Count = Convert.ToInt32(r.GetInt64(1)) });
        }

        public List<FlowLoad> GetPresentFlowLoadByFlag(List<Guid> packageList, DateTime? timeInterval, FlowStatus? flowStatus, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            // An aggregate without GROUP BY returns exactly one row, with count 0 when nothing
            // matches.
            string sql = "SELECT CAST(NULL AS text), COUNT(*) FROM flow f WHERE f.tenant_id = @tenant AND " + Packages(packageList, parameters, context) +
                         Since("f.time_started", timeInterval);
            if (flowStatus.HasValue)
            {
                sql += " AND f.status = @status";
                parameters.Add(DataAccessHelper.CreateParameter(context, "status", (int)flowStatus.Value));
            }
            return Read(sql, context, parameters, r => new FlowLoad { Flag = r.IsDBNull(0) ? null : r.GetString(0), Status = flowStatus ?? default(FlowStatus), Count = Convert.ToInt32(r.GetInt64(1)) });
        }

        public List<UserTaskLoad> GetUserTaskLoad(User requestedUser, List<Guid> packageList, DataAccessContext context)
        {
            return GetUserTaskLoad(requestedUser == null ? Guid.Empty : requestedUser.Id, packageList, context);
        }

        public List<UserTaskLoad> GetUserTaskLoad(List<Guid> packageList, DataAccessContext context)
        {
            return GetUserTaskLoad(Guid.Empty, packageList, context);
        }

        /// <summary>
        /// The tasks waiting for each user (one user, or all when empty), with the average time
        /// they have waited in minutes and their count by step status.
        /// </summary>
        private List<UserTaskLoad> GetUserTaskLoad(Guid userId, List<Guid> packageList, DataAccessContext context)
        {
            var parameters = Parameters(context, null);
            // Only tasks still waiting and assigned to a user count.
            string where = "f.tenant_id = @tenant AND t.time_responded IS NULL AND t.user_id IS NOT NULL AND " +
                           Packages(packageList, parameters, context);
            if (userId != Guid.Empty)
            {
                where += " AND t.user_id = @user";
                parameters.Add(DataAccessHelper.CreateParameter(context, "user", userId));
            }
            // The SQL gives one row per user and step status. Minutes are summed per row and
            // averaged per user below.
            string sql = "SELECT t.user_id, u.name, s.status, COUNT(*), " + GetDateDifferenceAggregationInMinutes("SUM", "s.time_started", "now()") +
                         " FROM " + TaskTables + " JOIN app_user u ON u.id = t.user_id WHERE " + where +
                         " GROUP BY t.user_id, u.name, s.status ORDER BY u.name, s.status";
            var loads = new List<UserTaskLoad>();
            var minutes = new Dictionary<Guid, decimal>();
            // Rows come sorted by user name, so each user's status rows are adjacent and the first
            // one creates the user's load.
            foreach (var row in Read(sql, context, parameters, r => new { UserId = r.GetGuid(0), Name = r.GetString(1), Status = (StepStatus)r.GetInt32(2), Count = Convert.ToInt32(r.GetInt64(3)), Minutes = Convert.ToDecimal(r.GetValue(4), CultureInfo.InvariantCulture) }))
            {
                UserTaskLoad load = loads.FirstOrDefault(l => l.UserId == row.UserId);
                if (load == null)
                {
                    load = new UserTaskLoad { UserId = row.UserId, UserName = row.Name, LoadByStatus = new List<UserTaskLoadByStatus>() };
                    loads.Add(load);
                    // Seeded here so the += below has a key to add to.
                    minutes[row.UserId] = 0;
                }
                load.TaskCount += row.Count;
                minutes[row.UserId] += row.Minutes;
                load.LoadByStatus.Add(new UserTaskLoadByStatus { TaskStatus = row.Status, TaskCount = row.Count });
            }
            foreach (UserTaskLoad load in loads)
                load.TaskAverageTime = Math.Round(minutes[load.UserId] / load.TaskCount, 2);
            return loads;
        }

        public List<Flow> GetFinalizedFlows(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            string sql = "SELECT f.id, f.name, f.status, f.time_started, f.time_finished FROM flow f WHERE f.tenant_id = @tenant AND f.time_finished IS NOT NULL AND " +
                         Packages(packageList, parameters, context) + Since("f.time_started", timeInterval) + " ORDER BY f.time_started";
            return Read(sql, context, parameters, r => new Flow
            {
                Id = r.GetGuid(0),
                Name = r.GetString(1),
                Status = (FlowStatus)r.GetInt32(2),
                TimeStarted = DataAccessHelper.ReadDateTimeOffsetAsUTC(r.GetValue(3)),
                TimeFinished = DataAccessHelper.ReadDateTimeOffsetAsUTC(r.GetValue(4))
            });
        }

        /// <summary>
        /// The tasks responded under the packages, of one user and one template step when given.
        /// </summary>
        public List<FlowStep> GetRespondedTasks(List<Guid> packageList, DateTime? timeInterval, Guid userId, Guid taskId, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            // DISTINCT keeps each step once when several of its task rows match.
            string sql = "SELECT DISTINCT s.id, s.name, s.time_started FROM " + TaskTables + " " +
                         "WHERE f.tenant_id = @tenant AND t.time_responded IS NOT NULL AND " +
                         Packages(packageList, parameters, context) + Since("s.time_started", timeInterval) + UserAndStep(userId, taskId, parameters, context);
            return Read(sql, context, parameters, r => new FlowStep { FlowStepId = r.GetGuid(0), Name = r.GetString(1), TimeStarted = DataAccessHelper.ReadDateTimeOffsetAsUTC(r.GetValue(2)) });
        }

        /// <summary>
        /// How long each responded task took, from its start to its response.
        /// </summary>
        public virtual List<StageDispersion> GetRespondedTaskDispersion(List<Guid> packageList, DateTime? timeInterval, Guid userId, Guid taskId, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            // Grouping by t.id gives one row per task, so MAX is that task's single duration. The
            // aggregate form is what the provider hook produces.
            string sql = "SELECT s.flow_id, s.time_started, " + GetDateDifferenceAggregationInMinutes("MAX", "s.time_started", "t.time_responded") +
                         " FROM " + TaskTables + " " +
                         "WHERE f.tenant_id = @tenant AND t.time_responded IS NOT NULL AND " +
                         Packages(packageList, parameters, context) + Since("s.time_started", timeInterval) + UserAndStep(userId, taskId, parameters, context) +
                         " GROUP BY t.id, s.flow_id, s.time_started ORDER BY s.time_started";
            return Read(sql, context, parameters, r => Dispersion(r.GetGuid(0), DataAccessHelper.ReadDateTimeOffsetAsUTC(r.GetValue(1)), Convert.ToDecimal(r.GetValue(2), CultureInfo.InvariantCulture)));
        }

        public List<TemplateTask> GetPackageTasksByUser(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            // Unanswered tasks are measured up to now.
            string sql = "SELECT s.template_step_id, s.name, t.user_id, u.name, COUNT(*), " + GetDateDifferenceAggregationInMinutes("AVG", "s.time_started", "COALESCE(t.time_responded, now())") +
                         " FROM " + TaskTables + " JOIN app_user u ON u.id = t.user_id " +
                         "WHERE f.tenant_id = @tenant AND " + Packages(packageList, parameters, context) + Since("s.time_started", timeInterval) +
                         " GROUP BY s.template_step_id, s.name, t.user_id, u.name ORDER BY s.name, u.name";
            var tasks = new List<TemplateTask>();
            // A NULL template step becomes Guid.Empty, so such steps are told apart only by name.
            foreach (var row in Read(sql, context, parameters, r => new { TaskId = r.IsDBNull(0) ? Guid.Empty : r.GetGuid(0), TaskName = r.GetString(1), Load = UserLoad(r, 2) }))
            {
                // Tasks are keyed on both id and name. Users are appended in query order, by step
                // name and then user name.
                TemplateTask task = tasks.FirstOrDefault(t => t.TaskId == row.TaskId && t.Name == row.TaskName);
                if (task == null)
                    tasks.Add(task = new TemplateTask { TaskId = row.TaskId, Name = row.TaskName, Users = new List<UserTaskLoad>() });
                task.Users.Add(row.Load);
            }
            return tasks;
        }

        public List<TemplateUserTask> GetTasksByUser(List<Guid> packageList, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            string sql = "SELECT t.user_id, u.name, COUNT(*), " + GetDateDifferenceAggregationInMinutes("AVG", "s.time_started", "COALESCE(t.time_responded, now())") +
                         " FROM " + TaskTables + " JOIN app_user u ON u.id = t.user_id " +
                         "WHERE f.tenant_id = @tenant AND " + Packages(packageList, parameters, context) + Since("s.time_started", timeInterval) +
                         " GROUP BY t.user_id, u.name ORDER BY u.name";
            return Read(sql, context, parameters, r =>
            {
                UserTaskLoad load = UserLoad(r, 0);
                return new TemplateUserTask { UserId = load.UserId, UserName = load.UserName, TaskCount = load.TaskCount, TaskAverageTime = load.TaskAverageTime };
            });
        }

        public List<StageDispersion> GetFlowTimeByStageDispersion(Guid templateId, Guid stageId, DateTime? timeInterval, DataAccessContext context)
        {
            var parameters = Parameters(context, timeInterval);
            parameters.Add(DataAccessHelper.CreateParameter(context, "template", templateId));
            parameters.Add(DataAccessHelper.CreateParameter(context, "stage", stageId));
            // One row per stage instance (st.id). Stages still open are measured up to now.
            string sql = "SELECT st.flow_id, st.time_started, " + GetDateDifferenceAggregationInMinutes("MAX", "st.time_started", "COALESCE(st.time_ended, now())") +
                         " FROM flow_stage st JOIN flow f ON f.id = st.flow_id JOIN template_version tv ON tv.id = f.template_version_id LEFT JOIN template_stage ts ON ts.id = st.stage_id WHERE f.tenant_id = @tenant AND tv.template_id = @template AND st.stage_id = @stage" +
                         Since("st.time_started", timeInterval) + " GROUP BY st.id, st.flow_id, st.time_started ORDER BY st.time_started";
            return Read(sql, context, parameters, r => Dispersion(r.GetGuid(0), DataAccessHelper.ReadDateTimeOffsetAsUTC(r.GetValue(1)), Convert.ToDecimal(r.GetValue(2), CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// The stages one flow went through, with the hours spent in each.
        /// </summary>
        public virtual List<StageTracking> GetFlowTrackingByStage(Guid flowId, DataAccessContext context)
        {
            var parameters = Parameters(context, null);
            parameters.Add(DataAccessHelper.CreateParameter(context, "flow", flowId));
            // Repeated visits to the same stage are summed into one row, and rows are ordered by
            // the first entry into each stage.
            string sql = "SELECT st.stage_id, COALESCE(ts.name, ''), " + GetDateDifferenceAggregationInMinutes("SUM", "st.time_started", "COALESCE(st.time_ended, now())") +
                         " FROM flow_stage st JOIN flow f ON f.id = st.flow_id LEFT JOIN template_stage ts ON ts.id = st.stage_id WHERE f.tenant_id = @tenant AND st.flow_id = @flow GROUP BY st.stage_id, ts.name ORDER BY MIN(st.time_started)";
            return Read(sql, context, parameters, r => Tracking(r.GetGuid(0), r.GetString(1), Convert.ToDouble(r.GetValue(2), CultureInfo.InvariantCulture)));
        }

        /// <summary>
        /// Reads four columns starting at first: user id, name, count and average minutes, the last
        /// rounded to 2 places.
        /// </summary>
        private UserTaskLoad UserLoad(IDataReader reader, int first)
        {
            return new UserTaskLoad
            {
                UserId = reader.GetGuid(first),
                UserName = reader.GetString(first + 1),
                TaskCount = Convert.ToInt32(reader.GetInt64(first + 2)),
                TaskAverageTime = Math.Round(Convert.ToDecimal(reader.GetValue(first + 3), CultureInfo.InvariantCulture), 2)
            };
        }

        private static StageTracking Tracking(Guid stageId, string name, double minutes)
        {
            // Minutes converted to hours and days, each rounded to 2 places: 2880 minutes gives 48
            // hours and 2 days.
            return new StageTracking { StageId = stageId, Name = name, TotalHours = Math.Round(minutes / 60, 2), TotalDays = Math.Round(minutes / 1440, 2) };
        }

        private static StageDispersion Dispersion(Guid flowId, DateTime started, decimal minutes)
        {
            return new StageDispersion { FlowId = flowId, StartDate = started, TotalHours = Math.Round(minutes / 60, 2), TotalDays = Math.Round(minutes / 1440, 2) };
        }

        /// <summary>
        /// The flows of the packages and the packages below them; every flow for no package.
        /// </summary>
        private static string Packages(List<Guid> packageList, List<IDataParameter> parameters, DataAccessContext context)
        {
            // "true" keeps the chain of ANDs valid when no package restricts the flows.
            return packageList == null || packageList.Count == 0 ? "true" : PackageListSource.InPackages("f.template_version_id", packageList, parameters, context);
        }

        /// <summary>
        /// Adds a user and a template-step condition, each only when its id is not Guid.Empty.
        /// </summary>
        private string UserAndStep(Guid userId, Guid taskId, List<IDataParameter> parameters, DataAccessContext context)
        {
            string sql = string.Empty;
            if (userId != Guid.Empty)
            {
                sql += " AND t.user_id = @user";
                parameters.Add(DataAccessHelper.CreateParameter(context, "user", userId));
            }
            if (taskId != Guid.Empty)
            {
                sql += " AND s.template_step_id = @task";
                parameters.Add(DataAccessHelper.CreateParameter(context, "task", taskId));
            }
            return sql;
        }

        private List<IDataParameter> Parameters(DataAccessContext context, DateTime? since)
        {
            // Every query binds @tenant. @since is bound only when Since adds a condition that
            // uses it, and both take the same value.
            var parameters = new List<IDataParameter> { DataAccessHelper.CreateParameter(context, "tenant", TenantId) };
            if (since.HasValue)
                parameters.Add(DataAccessHelper.CreateParameter(context, "since", DateTime.SpecifyKind(since.Value, DateTimeKind.Utc)));
            return parameters;
        }

        private static string Since(string column, DateTime? since)
        {
            return since.HasValue ? " AND " + column + " >= @since" : string.Empty;
        }

        private static string SliceUnit(string unit)
        {
            // Accepts singular or plural names in any case. Anything else, null included, gives
            // day slices.
            switch ((unit ?? string.Empty).ToLowerInvariant())
            {
                case "years": case "year": return "year";
                case "months": case "month": return "month";
                case "hours": case "hour": return "hour";
                case "minutes": case "minute": return "minute";
                case "weeks": case "week": return "week";
                default: return "day";
            }
        }

        /// <summary>
        /// Materializes all rows before the reader is closed. The read delegate takes columns by
        /// their position in the SELECT.
        /// </summary>
        private static List<T> Read<T>(string sql, DataAccessContext context, List<IDataParameter> parameters, Func<IDataReader, T> read)
        {
            var rows = new List<T>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters.ToArray()))
            {
                while (reader.Read())
                    rows.Add(read(reader));
            }
            return rows;
        }
    }
}
