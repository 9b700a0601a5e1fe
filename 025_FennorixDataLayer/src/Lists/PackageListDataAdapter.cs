using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Lists;
using Fennorix.BusinessLayer.Templates;
using Fennorix.Common;
using Qframework.BusinessLayer.Messages.Lists;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Lists
{
    /// <summary>
    /// Reads the lists of flows, tasks, actions and notifications in portable SQL: the columns
    /// asked for, the rows that meet the list's packages, user and filters, sorted and paged, and
    /// the aggregates that KPIs and charts are made of.
    /// </summary>
    public class PackageListDataAdapter : IPackageListDataAdapter
    {
        public Guid TenantId { get; set; }

        /// <summary>
        /// One page of the list, with a column for each column asked for (every column of the
        /// source when none is), and the count of all its rows.
        /// </summary>
        public virtual DataTable GetList(PackageListSource source, PackageListConstraints constraints, out int recordCount, DataAccessContext context)
        {
            // An empty Columns list means every column of the source, in the order of its keys.
            return GetList(source, constraints, constraints.Columns.Count > 0 ? constraints.Columns : source.Columns.Keys.ToList(), out recordCount, context);
        }

        /// <summary>
        /// The where parameters are built once and copied for each command. A parameter object
        /// already held by one command's collection may not be added to another's.
        /// </summary>
        private DataTable GetList(PackageListSource source, PackageListConstraints constraints, List<string> columns, out int recordCount, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            string where = BuildWhere(source, constraints, parameters, context);
            // The count runs before the select list is built. The select list adds parameters for
            // template data columns, so the count's copy holds only the where parameters.
            recordCount = Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(*) FROM " + source.From + " WHERE " + where, context, Copy(parameters, context)));

            // Each column is aliased c0, c1 and so on, so any expression gets a distinct name. The
            // DataTable names its columns by position, in this same order.
            string select = string.Join(", ", columns.Select((c, i) => Column(source, c, parameters, context) + " AS c" + i));
            // Sort ids are resolved without parameters. A TemplateData_ id therefore sorts only if
            // the source lists it, and otherwise throws FunctionalException.
            string sql = "SELECT " + select + " FROM " + source.From + " WHERE " + where + " ORDER BY " + BuildOrder(source, constraints.SortConditions);
            // A PageSize of 0 or less returns every row. Pages count from 1, and a page of 0 or
            // less reads as 1: PageSize 20 and page 3 give LIMIT 20 OFFSET 40.
            if (constraints.PageSize > 0)
                sql += " LIMIT " + constraints.PageSize.ToString(CultureInfo.InvariantCulture) + " OFFSET " +
                       (Math.Max(constraints.PageToRetrieve - 1, 0) * constraints.PageSize).ToString(CultureInfo.InvariantCulture);

            var table = new DataTable("List") { Locale = CultureInfo.InvariantCulture };
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, Copy(parameters, context)))
            {
                for (int i = 0; i < columns.Count; i++)
                    table.Columns.Add(columns[i], reader.GetFieldType(i));
                while (reader.Read())
                {
                    var values = new object[columns.Count];
                    // A NULL arrives as DBNull and stays DBNull in the row.
                    reader.GetValues(values);
                    table.Rows.Add(values);
                }
            }
            return table;
        }

        public virtual int GetCount(PackageListSource source, PackageListConstraints constraints, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            string where = BuildWhere(source, constraints, parameters, context);
            // The parameter list goes to a single command, so it is not copied.
            return Convert.ToInt32(DataAccessHelper.ExecuteScalar("SELECT COUNT(*) FROM " + source.From + " WHERE " + where, context, parameters.ToArray()));
        }

        /// <summary>
        /// One value over the list's rows: an SQL aggregate of the source's columns, as a KPI's
        /// formula gives it.
        /// </summary>
        public virtual decimal GetAggregate(PackageListSource source, PackageListConstraints constraints, Func<Func<string, string>, List<IDataParameter>, string> aggregate, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            string where = BuildWhere(source, constraints, parameters, context);
            // The formula resolves columns without parameters, so template data columns are not
            // available to it. Any values it adds go to the same list and need names distinct from
            // tenant, user, queue, f{n} and d{n}.
            string expression = aggregate(column => Column(source, column), parameters);
            object value = DataAccessHelper.ExecuteScalar("SELECT " + expression + " FROM " + source.From + " WHERE " + where, context, parameters.ToArray());
            // A null result from the scalar gives 0.
            return value == null ? 0m : Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The series of a chart: the measure aggregated over the rows of each combination of the
        /// dimensions, in the order of the dimensions.
        /// </summary>
        public virtual List<object[]> GetSeries(PackageListSource source, PackageListConstraints constraints, string measure, AggregateFunction aggregation, List<string> dimensions, DataAccessContext context)
        {
            var parameters = new List<IDataParameter>();
            string where = BuildWhere(source, constraints, parameters, context);
            string measureSql = Aggregate(aggregation, measure == null ? null : Column(source, measure));
            // Dimensions are resolved without parameters, so template data columns cannot be
            // dimensions.
            List<string> dimensionSql = dimensions.Select(d => Column(source, d)).ToList();
            // Each row is the aggregate followed by the dimension values. With no dimensions, one
            // row covers all the list's rows.
            string sql = "SELECT " + string.Join(", ", new[] { measureSql }.Concat(dimensionSql)) + " FROM " + source.From + " WHERE " + where;
            if (dimensionSql.Count > 0)
                sql += " GROUP BY " + string.Join(", ", dimensionSql) + " ORDER BY " + string.Join(", ", dimensionSql);
            var series = new List<object[]>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, parameters.ToArray()))
            {
                while (reader.Read())
                {
                    var values = new object[reader.FieldCount];
                    reader.GetValues(values);
                    series.Add(values);
                }
            }
            return series;
        }

        public List<FlowStepTo> GetRespondedTasks(PackageListConstraints listConstraints, out int recordCount)
        {
            // A null flag leaves constraints.CurrentOnly as the caller set it. True or false is
            // written into the caller's constraints and stays set after the call.
            return Read(PackageListSource.RespondedTasks, listConstraints, null, out recordCount, StepTo, StepToColumns);
        }

        public List<FlowStepAction> GetFlowActions(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.Actions, listConstraints, true, out recordCount, Action, ActionColumns);
        }

        public List<FlowStepAction> GetAllFlowActions(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.Actions, listConstraints, false, out recordCount, Action, ActionColumns);
        }

        public List<FlowStepActionTo> GetFlowActionsTo(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.ActionsTo, listConstraints, true, out recordCount, ActionTo, ActionToColumns);
        }

        public List<FlowStepActionTo> GetAllFlowActionsTo(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.ActionsTo, listConstraints, false, out recordCount, ActionTo, ActionToColumns);
        }

        public List<FlowStep> GetFlowNotifications(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.Steps("Notification"), listConstraints, null, out recordCount, Step, StepColumns);
        }

        public List<FlowStepTo> GetFlowNotificationsTo(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.StepsTo("Notification"), listConstraints, null, out recordCount, StepTo, StepToColumns);
        }

        public List<Flow> GetFlows(PackageListConstraints listConstraints, out int recordCount)
        {
            // A NULL in a column that is cast directly fails at the cast. FlowEndDate is null for
            // a flow that has not finished. TenantId comes from the adapter, not from the row.
            return Read(PackageListSource.Flows, listConstraints, null, out recordCount, row => new Flow
            {
                Id = (Guid)row("FlowId"),
                TenantId = TenantId,
                CorrelativeId = Convert.ToInt64(row("FlowCorrelativeId"), CultureInfo.InvariantCulture),
                Name = row("FlowName") as string,
                Description = row("FlowDescription") as string,
                TemplateVersionId = (Guid)row("TemplateVersionId"),
                Status = (FlowStatus)Convert.ToInt32(row("FlowStatus"), CultureInfo.InvariantCulture),
                TimeStarted = (DateTime)row("FlowStartDate"),
                TimeFinished = row("FlowEndDate") as DateTime?
            }, "FlowId", "FlowCorrelativeId", "FlowName", "FlowDescription", "TemplateVersionId", "FlowStatus", "FlowStartDate", "FlowEndDate");
        }

        public List<FlowStep> GetFlowTasks(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.Steps("Task"), listConstraints, true, out recordCount, Step, StepColumns);
        }

        public List<FlowStep> GetAllFlowTasks(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.Steps("Task"), listConstraints, false, out recordCount, Step, StepColumns);
        }

        public List<FlowStepTo> GetFlowTasksTo(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.StepsTo("Task"), listConstraints, true, out recordCount, StepTo, StepToColumns);
        }

        public List<FlowStepTo> GetAllFlowTasksTo(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.StepsTo("Task"), listConstraints, false, out recordCount, StepTo, StepToColumns);
        }

        public int GetFlowTaskToCount(PackageListConstraints listConstraints, DataAccessContext context)
        {
            return GetCount(PackageListSource.StepsTo("Task"), listConstraints, context);
        }

        public List<TemplateVersion> GetTemplatesProductionVersions(PackageListConstraints listConstraints, out int recordCount)
        {
            return Read(PackageListSource.TemplateVersions, listConstraints, null, out recordCount,
                row => new TemplateVersion((Guid)row("TemplateId"), (Guid)row("TemplateVersionId"), row("TemplateVersionName") as string), "TemplateId", "TemplateVersionId", "TemplateVersionName");
        }

        /// <summary>
        /// These names are looked up by key in the source's columns, so each must exist there;
        /// their order does not matter.
        /// </summary>
        private static readonly string[] StepColumns = { "FlowStepId", "FlowId", "TaskTemplateStepId", "TaskName", "TaskDescription", "TaskStatus", "TaskTimeStarted" };
        private static readonly string[] StepToColumns = { "TaskToId", "FlowStepId", "FlowId", "TaskToUserId", "TaskToStatus", "TaskToProgress", "TaskToResponse" };
        private static readonly string[] ActionColumns = { "ActionId", "FlowStepId", "FlowId", "ActionClass", "ActionTimeFired" };
        private static readonly string[] ActionToColumns = { "ActionToId", "ActionId", "ActionToUserId", "ActionToSubject", "ActionToDispatched", "ActionToDelivered", "ActionToReaded" };

        /// <summary>
        /// TaskName fills both Name and FlowStepName.
        /// </summary>
        private static FlowStep Step(Func<string, object> row)
        {
            return new FlowStep
            {
                FlowStepId = (Guid)row("FlowStepId"),
                FlowId = (Guid)row("FlowId"),
                TemplateStepId = (Guid)row("TaskTemplateStepId"),
                Name = row("TaskName") as string,
                FlowStepName = row("TaskName") as string,
                Description = row("TaskDescription") as string,
                StepStatus = (StepStatus)Convert.ToInt32(row("TaskStatus"), CultureInfo.InvariantCulture),
                TimeStarted = (DateTime)row("TaskTimeStarted")
            };
        }

        private static FlowStepTo StepTo(Func<string, object> row)
        {
            return new FlowStepTo
            {
                FlowStepToId = (Guid)row("TaskToId"),
                FlowStepId = (Guid)row("FlowStepId"),
                FlowId = (Guid)row("FlowId"),
                UserId = row("TaskToUserId") as Guid?,
                Status = (StepToStatus)Convert.ToInt32(row("TaskToStatus"), CultureInfo.InvariantCulture),
                Progress = Convert.ToByte(row("TaskToProgress"), CultureInfo.InvariantCulture),
                ResponseKey = row("TaskToResponse") as string
            };
        }

        private static FlowStepAction Action(Func<string, object> row)
        {
            return new FlowStepAction
            {
                Id = (Guid)row("ActionId"),
                FlowStepId = (Guid)row("FlowStepId"),
                FlowId = (Guid)row("FlowId"),
                ActionClass = (ActionType)Convert.ToInt32(row("ActionClass"), CultureInfo.InvariantCulture),
                TimeFired = (DateTime)row("ActionTimeFired")
            };
        }

        private static FlowStepActionTo ActionTo(Func<string, object> row)
        {
            return new FlowStepActionTo
            {
                Id = (Guid)row("ActionToId"),
                FlowStepActionId = (Guid)row("ActionId"),
                UserId = row("ActionToUserId") as Guid?,
                Subject = row("ActionToSubject") as string,
                Dispatched = row("ActionToDispatched") as DateTime?,
                Delivered = row("ActionToDelivered") as DateTime?,
                Read = row("ActionToReaded") as DateTime?
            };
        }

        /// <summary>
        /// The rows of a list as entities: the columns they are made of, the current rows only
        /// or all of them where the method says which.
        /// </summary>
        private List<T> Read<T>(PackageListSource source, PackageListConstraints constraints, bool? currentOnly, out int recordCount, Func<Func<string, object>, T> entity, params string[] columns)
        {
            if (currentOnly.HasValue)
                constraints.CurrentOnly = currentOnly.Value;
            // The context is disposed only after ToList has built every entity.
            using (var context = new DataAccessContext())
            {
                DataTable table = GetList(source, constraints, columns.ToList(), out recordCount, context);
                // DBNull becomes null, so "as" casts give null and a direct cast of a NULL column
                // fails.
                return table.Rows.Cast<DataRow>().Select(row => entity(c => row[c] is DBNull ? null : row[c])).ToList();
            }
        }

        private static string Aggregate(AggregateFunction aggregation, string column)
        {
            switch (aggregation)
            {
                case AggregateFunction.Distinct:
                    // COUNT(DISTINCT column) counts distinct non-null values. Without a column,
                    // every row is counted.
                    return column == null ? "COUNT(*)" : "COUNT(DISTINCT " + column + ")";
                case AggregateFunction.Sum:
                    return "SUM(" + column + ")";
                case AggregateFunction.Average:
                    return "AVG(" + column + ")";
                case AggregateFunction.Minimum:
                    return "MIN(" + column + ")";
                case AggregateFunction.Maximum:
                    return "MAX(" + column + ")";
                default:
                    // COUNT(column) counts non-null values, while COUNT(*) counts rows.
                    return column == null ? "COUNT(*)" : "COUNT(" + column + ")";
            }
        }

        /// <summary>
        /// The SQL of a column of the source; on a list of flows, TemplateData_{data id} is the
        /// flow's (first) value of that template data item.
        /// </summary>
        private static string Column(PackageListSource source, string id, List<IDataParameter> parameters = null, DataAccessContext context = null)
        {
            string expression;
            Guid dataId;
            string prefix = ListColumnType.TemplateData + "_";
            // This branch applies only when parameters are given (the select list and filters),
            // the source has a FlowId column, and the rest of the id parses as a Guid. Anything
            // else must be a key of the source.
            if (parameters != null && id != null && id.StartsWith(prefix, StringComparison.Ordinal) && source.Columns.ContainsKey("FlowId") && Guid.TryParse(id.Substring(prefix.Length), out dataId))
            {
                // The name comes from the list's count, so it is unique within the list: with 3
                // parameters already, it is d3.
                string name = "d" + parameters.Count;
                parameters.Add(DataAccessHelper.CreateParameter(context, name, dataId));
                // The lowest position wins, and a flow without the item gives NULL. The subquery
                // refers to f.id, so the source's From must name the flow table f.
                return "(SELECT d.value FROM flow_data d WHERE d.flow_id = f.id AND d.template_data_id = @" + name + " ORDER BY d.position LIMIT 1)";
            }
            // Only expressions from source.Columns or the subquery above reach the SQL. A caller's
            // id never becomes SQL text itself.
            if (id == null || !source.Columns.TryGetValue(id, out expression))
                throw new FunctionalException("Unknown list column: " + id);
            return expression;
        }

        private string BuildWhere(PackageListSource source, PackageListConstraints constraints, List<IDataParameter> parameters, DataAccessContext context)
        {
            // Every where clause starts from the tenant parameter, which source.Where refers to as
            // @tenant. Each call needs a fresh list, or the name would repeat.
            parameters.Add(DataAccessHelper.CreateParameter(context, "tenant", TenantId));
            string where = source.Where;
            // An empty package list puts no restriction on packages.
            if (constraints.PackageList.Count > 0)
                where += " AND " + PackageListSource.InPackages(source.VersionColumn, constraints.PackageList, parameters, context);
            // Guid.Empty means no user filter. UserCondition refers to @user.
            if (constraints.UserId != Guid.Empty)
            {
                where += " AND " + source.UserCondition;
                parameters.Add(DataAccessHelper.CreateParameter(context, "user", constraints.UserId));
            }
            // A queue is ignored on a source without a work-queue condition.
            if (constraints.WorkQueueId != Guid.Empty && source.WorkQueueCondition != null)
            {
                where += " AND " + source.WorkQueueCondition;
                parameters.Add(DataAccessHelper.CreateParameter(context, "queue", constraints.WorkQueueId));
            }
            if (constraints.CurrentOnly && source.CurrentCondition != null)
                where += " AND " + source.CurrentCondition;
            // All filter conditions are joined with AND, and each of their values is a parameter.
            foreach (ListFilterCondition condition in constraints.FilterConditions)
                where += " AND " + BuildCondition(source, condition, parameters, context);
            if (constraints.FilterExpression != null)
                where += " AND " + BuildExpression(source, constraints.FilterExpression, parameters, context);
            return where;
        }

        private string BuildExpression(PackageListSource source, ListFilterExpression expression, List<IDataParameter> parameters, DataAccessContext context)
        {
            var parts = expression.Conditions.Select(c => BuildCondition(source, c, parameters, context))
                .Concat(expression.Expressions.Select(e => BuildExpression(source, e, parameters, context))).ToList();
            // "true" leaves an AND unchanged, but an empty sub-expression inside an OR group makes
            // the whole group true.
            if (parts.Count == 0)
                return "true";
            // Any operator other than Or joins its parts with AND.
            return "(" + string.Join(expression.Operator == ExpressionOperator.Or ? " OR " : " AND ", parts) + ")";
        }

        /// <summary>
        /// One filter condition. Equality and text conditions compare the column as text, so ids,
        /// numbers and names compare alike; order conditions compare numbers and dates as such.
        /// </summary>
        private string BuildCondition(PackageListSource source, ListFilterCondition condition, List<IDataParameter> parameters, DataAccessContext context)
        {
            string column = Column(source, condition.Id, parameters, context);
            string text = "CAST(" + column + " AS text)";
            List<string> values = condition.Values ?? new List<string>();
            // A missing value becomes a NULL parameter, so "=" matches no row and IS DISTINCT FROM
            // matches every non-null one.
            Func<int, string> value = i => Parameter(values.Count > i ? values[i] : null, parameters, context, false);
            Func<int, string> typed = i => Parameter(values.Count > i ? values[i] : null, parameters, context, true);
            switch (condition.Operator)
            {
                case ListFilterOperator.Equals:
                case ListFilterOperator.Equal:
                case ListFilterOperator.EqualTo:
                    // As a text comparison, the value must be written as the engine renders the
                    // column as text.
                    return text + " = " + value(0);
                case ListFilterOperator.NotEquals:
                case ListFilterOperator.Different:
                    // Unlike <>, IS DISTINCT FROM also keeps rows where the column is NULL.
                    return text + " IS DISTINCT FROM " + value(0);
                case ListFilterOperator.Greater:
                    return column + " > " + typed(0);
                case ListFilterOperator.GreaterOrEqual:
                    return column + " >= " + typed(0);
                case ListFilterOperator.Lesser:
                    return column + " < " + typed(0);
                case ListFilterOperator.LesserOrEqual:
                    return column + " <= " + typed(0);
                case ListFilterOperator.Contains:
                case ListFilterOperator.TextContains:
                case ListFilterOperator.Like:
                    // ILIKE matches regardless of case. A % or _ in the value acts as a wildcard,
                    // since the value is not escaped.
                    return text + " ILIKE '%' || " + value(0) + " || '%'";
                case ListFilterOperator.NotContains:
                    // NOT of a NULL match is NULL, so rows where the column is NULL are excluded
                    // here too.
                    return "NOT (" + text + " ILIKE '%' || " + value(0) + " || '%')";
                case ListFilterOperator.StartsWith:
                    return text + " ILIKE " + value(0) + " || '%'";
                case ListFilterOperator.NotStartsWith:
                    return "NOT (" + text + " ILIKE " + value(0) + " || '%')";
                case ListFilterOperator.EndsWith:
                    return text + " ILIKE '%' || " + value(0);
                case ListFilterOperator.NotEndsWith:
                    return "NOT (" + text + " ILIKE '%' || " + value(0) + ")";
                case ListFilterOperator.Between:
                    // BETWEEN includes both ends. A missing second value matches no row.
                    return column + " BETWEEN " + typed(0) + " AND " + typed(1);
                case ListFilterOperator.NotBetween:
                    return column + " NOT BETWEEN " + typed(0) + " AND " + typed(1);
                case ListFilterOperator.In:
                case ListFilterOperator.EqualsAny:
                    // An empty list matches nothing, and for NotIn below, everything. Each value
                    // gets its own parameter.
                    return values.Count == 0 ? "false" : text + " IN (" + string.Join(", ", values.Select((v, i) => value(i))) + ")";
                case ListFilterOperator.NotIn:
                    return values.Count == 0 ? "true" : text + " NOT IN (" + string.Join(", ", values.Select((v, i) => value(i))) + ")";
                case ListFilterOperator.IsNull:
                case ListFilterOperator.Null:
                    return column + " IS NULL";
                default:
                    // Covers NotNull and any other operator.
                    return column + " IS NOT NULL";
            }
        }

        /// <summary>
        /// A parameter for a filter value: as text, or typed (a number or date when the text is
        /// one) for order comparisons.
        /// </summary>
        private static string Parameter(string text, List<IDataParameter> parameters, DataAccessContext context, bool typed)
        {
            object value = text;
            decimal number;
            DateTime date;
            // A number is tried first, so "2024" becomes a number, not a date. A date with no
            // offset is taken as UTC, and one with an offset is converted to UTC: "2024-03-05"
            // gives 00:00 UTC. Null or other text stays text.
            if (typed && decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
                value = number;
            else if (typed && DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal, out date))
                value = DateTime.SpecifyKind(date, DateTimeKind.Utc);
            // Names come from the list's count, as d{n} does, so no two parameters in a list share
            // a name.
            string name = "f" + parameters.Count;
            parameters.Add(DataAccessHelper.CreateParameter(context, name, value));
            return "@" + name;
        }

        private static string BuildOrder(PackageListSource source, List<ListSortCondition> sorts)
        {
            // Without sort conditions, the source's default order applies.
            if (sorts == null || sorts.Count == 0)
                return source.DefaultSort;
            return string.Join(", ", sorts.Select(s => Column(source, s.Id) +
                (s.Direction == SortDirection.Descending || s.Direction == SortDirection.Descendant ? " DESC" : " ASC")));
        }

        private static IDataParameter[] Copy(List<IDataParameter> parameters, DataAccessContext context)
        {
            // Only the name and value are copied, so the new parameter's type is inferred again
            // from the value.
            return parameters.Select(p => (IDataParameter)DataAccessHelper.CreateParameter(context, p.ParameterName, p.Value)).ToArray();
        }
    }
}
