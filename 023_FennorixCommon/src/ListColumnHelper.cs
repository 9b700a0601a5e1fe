using System.Collections.Generic;
using Qframework.Common;

namespace Fennorix.Common
{
    /// <summary>
    /// What the lists' system columns hold, and which list a chart draws.
    /// </summary>
    public static class ListColumnHelper
    {
        /// <summary>
        /// The kind of values of a system column, read from its name: ids are Guids, correlative
        /// ids and numbers are numbers, times and dates are date-times, progress is a percentage,
        /// statuses, importance and types are enumerations, users are users, the rest text.
        /// </summary>
        public static SystemColumnType GetSystemColumnType(this ListColumnType columnType)
        {
            string name = columnType.ToString();
            if (name.EndsWith("CorrelativeId") || name.EndsWith("Number"))
                return SystemColumnType.Number;
            if (name.EndsWith("Id"))
                return SystemColumnType.Guid;
            if (name.Contains("Date") || name.Contains("Time") || name.EndsWith("Delivered") || name.EndsWith("Dispatched")
                || name.EndsWith("Readed") || name.EndsWith("Responded") || name == "Age")
                return SystemColumnType.DateTime;
            if (name.EndsWith("Progress"))
                return SystemColumnType.Percentage;
            if (name.EndsWith("Status") || name.EndsWith("Importance") || name.EndsWith("Type") || name.EndsWith("Flag"))
                return SystemColumnType.Enumeration;
            if (name.EndsWith("User") || name.EndsWith("By") || name.EndsWith("Owner") || name == "Performer")
                return SystemColumnType.User;
            if (name.EndsWith("Description") || name == "FlowAttachmentText" || name == "FlowTextAnywhere")
                return SystemColumnType.LargeText;
            return SystemColumnType.Text;
        }

        /// <summary>
        /// The columns a full-text search does not look in: the ids.
        /// </summary>
        public static List<ListColumnType> GetNonSearchableColumnTypes()
        {
            var columns = new List<ListColumnType>();
            foreach (ListColumnType columnType in System.Enum.GetValues(typeof(ListColumnType)))
                if (GetSystemColumnType(columnType) == SystemColumnType.Guid)
                    columns.Add(columnType);
            return columns;
        }

        /// <summary>
        /// The list whose rows a chart draws (the list of the chart's default columns).
        /// </summary>
        public static ViewType GetListType(ChartType chartType)
        {
            switch (chartType)
            {
                case ChartType.TaskTypeSummary:
                case ChartType.TaskTimeline:
                    return ViewType.FlowsOverview;
                case ChartType.FlowDiagram:
                case ChartType.FlowDistribution:
                    return ViewType.FlowsDashboard;
                case ChartType.TaskLineChart:
                case ChartType.TaskDoughnutChart:
                    return ViewType.MyTasks;
                case ChartType.FlowTypeTimeline:
                    return ViewType.MyWork;
                case ChartType.ActionLineChart:
                case ChartType.ActionDoughnutChart:
                    return ViewType.MyActions;
                case ChartType.ActionLoadVsCompletionBarChart:
                case ChartType.ActionLoadVsCompletionLineChart:
                case ChartType.ActionTimeline:
                case ChartType.ActionTypeSummary:
                    return ViewType.ActionsDashboard;
                default:
                    return ViewType.TasksOverview;
            }
        }

        /// <summary>
        /// How a column's text values parse, by the column's domain data type.
        /// </summary>
        public static TextParser.ValueType GetValueType(DomainDataType dataType)
        {
            switch (dataType)
            {
                case DomainDataType.Guid:
                    return TextParser.ValueType.Guid;
                case DomainDataType.Integer:
                case DomainDataType.Number:
                    return TextParser.ValueType.Integer;
                case DomainDataType.Decimal:
                    return TextParser.ValueType.Decimal;
                case DomainDataType.DateTime:
                case DomainDataType.Date:
                case DomainDataType.Time:
                    return TextParser.ValueType.Date;
                case DomainDataType.Boolean:
                case DomainDataType.Bool:
                    return TextParser.ValueType.Boolean;
                default:
                    return TextParser.ValueType.Guid;
            }
        }

        /// <summary>
        /// Whether the aggregation applies to the column: counts to any column, sums and averages
        /// to numbers, minimums and maximums to numbers and dates.
        /// </summary>
        public static bool IsAggregationSupportedColumnType(ListColumnType columnType, TextParser.ValueType valueType, AggregateFunction aggregation)
        {
            bool number = valueType == TextParser.ValueType.Integer || valueType == TextParser.ValueType.Decimal;
            switch (aggregation)
            {
                case AggregateFunction.Sum:
                case AggregateFunction.Average:
                    return number;
                case AggregateFunction.Minimum:
                case AggregateFunction.Maximum:
                    return number || valueType == TextParser.ValueType.Date;
                default:
                    return true;
            }
        }
    }
}
