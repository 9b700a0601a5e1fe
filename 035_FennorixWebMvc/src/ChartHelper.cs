/*
 * Turns stage-tracking statistics into stacked bar chart models: one horizontal chart for a single
 * stage, and one vertical chart with a column per stage for a list. Each builder first picks one
 * time unit (days if any elapsed time reaches a day, otherwise hours, minutes or seconds depending
 * on magnitude). It then converts hour figures into that unit through GetChartValue and splits
 * elapsed time into on-time, late and late-excess segments, each one its own trace. The
 * single-stage chart also adds transparent remaining-time segments, so the stack reaches the
 * expected or maximum mark. The GetChartTrace overloads build the individual traces.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using Fennorix.BusinessLayer.Messages.Statistics;
using Fennorix.Common;
using Fennorix.Web.Mvc.Models;
using Fennorix.Web.Mvc.Properties;
using Qframework.Common;

namespace Fennorix.Web.Mvc
{
    public static class ChartHelper
    {
        /// <summary>
        /// Builds the single-stage horizontal stack. All segments share one label on the Y axis, so
        /// each trace adds its length along X to the same bar.
        /// </summary>
        internal static ChartDataModel BuildStageChart(StageTrackingResponse response)
        {
            var result = new ChartDataModel();

            // Days are used once a full day has elapsed; below that the unit is refined from the
            // hour total.
            var timeUnit = TimeUnit.Hours;
            if (response.TotalDays >= 1) timeUnit = TimeUnit.Days;

            decimal value;
            if (timeUnit == TimeUnit.Hours)
            {
                // For example, TotalHours 0.5 gives Minutes, so min(0.5, ExpectedHours) is shown
                // as 30 when ExpectedHours is at least 0.5.
                timeUnit = GetFlowTrackingTimeUnit((decimal)response.TotalHours);
                value = GetChartValue((decimal)Math.Min(response.TotalHours, response.ExpectedHours), timeUnit);
            }
            else
            {
                // Day values go to the chart as they are, with no unit conversion.
                value = (decimal)Math.Min(response.TotalDays, response.ExpectedDays);
            }

            // Stack mode makes the traces below sit end to end in the order they are added, so the
            // add order sets the segment order.
            result.Layout.BarMode = ChartBarMode.Stack;
            result.Layout.Title = Resources.ChartFlowTracking;

            // The X axis title takes the localized unit name from the common resources, keyed by
            // the enum name and lowercased.
            result.Layout.YAxis = new ChartAxis{Title = string.Empty};
            result.Layout.XAxis = new ChartAxis
            {
                Title = string.Format(Resources.TotalStageTime,
                    Fennorix.Common.Properties.Resources.ResourceManager.GetString(timeUnit.ToString()).ToLower())
            };

            // The first segment is the on-time part, capped at the expected time. It is always
            // added, even when the elapsed time is zero.
            var chartTrace = GetChartTrace(value.ToString(CultureInfo.InvariantCulture),
                Resources.LapsedTime + "\n" + Qframework.Common.GlobalizationHelper.GetFriendlyName(StageStatus.OnTime,
                    Fennorix.Common.Properties.Resources.ResourceManager));
            chartTrace.Marker = new ChartMarker {Color = "#86b91a"};
            result.Data.Add(chartTrace);

            // Comparing against Days is enough to tell the branches apart. Every unit other than
            // Days came from hour figures, so those cases compare the hour fields.
            if ((timeUnit != TimeUnit.Days && response.TotalHours > response.ExpectedHours) ||
                (timeUnit == TimeUnit.Days && response.TotalDays > response.ExpectedDays))
            {
                // The late segment runs from expected to total, capped at maximum. Example in
                // days: Expected 5, Maximum 8, Total 6 gives min(1, 3) = 1.
                var value2 = (decimal)Math.Min(response.TotalDays - response.ExpectedDays,
                    response.MaximumDays - response.ExpectedDays);
                // The day value is computed first and then replaced when the chart is in an
                // hour-based unit.
                if (timeUnit != TimeUnit.Days)
                    value2 = GetChartValue(
                        (decimal)Math.Min(response.TotalHours - response.ExpectedHours,
                            response.MaximumHours - response.ExpectedHours),
                        timeUnit);

                var late = GetChartTrace(value2.ToString(CultureInfo.InvariantCulture),
                    Resources.LapsedTime + "\n" + Qframework.Common.GlobalizationHelper.GetFriendlyName(StageStatus.Late,
                        Fennorix.Common.Properties.Resources.ResourceManager));
                late.Marker = new ChartMarker {Color = "#fbc658"};
                result.Data.Add(late);
            }

            // Only time past the maximum counts as late excess. With Total 10, Maximum 8 and
            // Expected 5, this segment is 2 and the late segment above is 3.
            if (timeUnit != TimeUnit.Days && response.TotalHours > response.MaximumHours ||
                timeUnit == TimeUnit.Days && response.TotalDays > response.MaximumDays)
            {
                var value3 = (decimal)(response.TotalDays - response.MaximumDays);
                if (timeUnit != TimeUnit.Days)
                    value3 = GetChartValue((decimal)(response.TotalHours - response.MaximumHours), timeUnit);

                var chartMax = GetChartTrace(value3.ToString(CultureInfo.InvariantCulture),
                    Resources.LapsedTime + "\n" + Qframework.Common.GlobalizationHelper.GetFriendlyName(
                        StageStatus.LateExcess,
                        Fennorix.Common.Properties.Resources.ResourceManager));
                chartMax.Marker = new ChartMarker { Color = "#f12f25" };
                result.Data.Add(chartMax);
            }

            // Remaining-time filler segments are drawn only when some time has elapsed, so a
            // zero-elapsed stage shows only the zero-length on-time trace.
            if ((timeUnit != TimeUnit.Days && response.TotalHours > 0 || timeUnit == TimeUnit.Days && response.TotalDays > 0))
            {
                // The remaining on-time filler applies only while the total has not passed the
                // expected time, and only when expected is strictly below maximum.
                if ((timeUnit != TimeUnit.Days && response.TotalHours <= response.ExpectedHours &&
                     response.ExpectedHours < response.MaximumHours) ||
                    (timeUnit == TimeUnit.Days && response.TotalDays <= response.ExpectedDays &&
                     response.ExpectedDays < response.MaximumDays))
                {
                    // Example: Expected 5, Total 3 gives a filler of 2 that pads the stack to the
                    // expected mark. The fully transparent colour keeps it invisible while it
                    // still takes up length.
                    var value4 = (decimal)(response.ExpectedDays - response.TotalDays);
                    if (timeUnit != TimeUnit.Days)
                        value4 = GetChartValue((decimal)(response.ExpectedHours - response.TotalHours), timeUnit);

                    var chartFre = GetChartTrace(value4.ToString(CultureInfo.InvariantCulture),
                        Resources.RemainingTime + "\n" + Qframework.Common.GlobalizationHelper.GetFriendlyName(
                            StageStatus.OnTime,
                            Fennorix.Common.Properties.Resources.ResourceManager), "rgba(255, 255, 255, 0)");
                    result.Data.Add(chartFre);
                }

                // The remaining late filler pads the stack up to the maximum. It is skipped once
                // the total exceeds the maximum, because then the excess segment already extends
                // beyond it.
                if ((timeUnit != TimeUnit.Days && response.TotalHours <= response.MaximumHours) ||
                    (timeUnit == TimeUnit.Days && response.TotalDays <= response.MaximumDays))
                {
                    // Subtracting the larger of total and expected avoids overlap with what is
                    // already stacked. With Expected 5, Maximum 8 and Total 6 the segments are 5 +
                    // 1 + 2, which ends exactly at 8.
                    var value5 = (decimal)(response.MaximumDays - Math.Max(response.TotalDays, response.ExpectedDays));
                    if (timeUnit != TimeUnit.Days)
                        value5 = GetChartValue((decimal)(response.MaximumHours - Math.Max(response.TotalHours, response.ExpectedHours)), timeUnit);

                    var chartFra = GetChartTrace(value5.ToString(CultureInfo.InvariantCulture),
                        Resources.RemainingTime + "\n" + Qframework.Common.GlobalizationHelper.GetFriendlyName(
                            StageStatus.Late,
                            Fennorix.Common.Properties.Resources.ResourceManager), "rgba(255, 255, 255, 0)");
                    result.Data.Add(chartFra);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a vertical chart with one stacked column per stage. Every stage uses the same
        /// time unit, so their columns are comparable.
        /// </summary>
        internal static ChartDataModel BuildStagesChart(List<StageTrackingResponse> flowTrackingList)
        {
            var result = new ChartDataModel();

            // This starts at the lowest decimal so the first stage always replaces it. With an
            // empty list it stays there, the unit resolves to Seconds, and no traces are added.
            var maxHours = decimal.MinValue;
            var timeUnit = TimeUnit.Hours;

            // The loop stops at the first stage with a full day elapsed, since Days then wins. The
            // running maximum is used only when no stage breaks out, so it has seen every stage.
            foreach (var flowTracking in flowTrackingList)
            {
                maxHours = Math.Max(maxHours, (decimal)flowTracking.TotalHours);
                if (flowTracking.TotalDays < 1)
                    continue;

                timeUnit = TimeUnit.Days;
                break;
            }

            // The unit is refined from the largest hour total, so the longest stage decides
            // between hours, minutes and seconds.
            if (timeUnit == TimeUnit.Hours)
                timeUnit = GetFlowTrackingTimeUnit(maxHours);

            result.Layout.BarMode = ChartBarMode.Stack;
            result.Layout.Title = Resources.ChartFlowTrackingByStage;
            result.Layout.YAxis = new ChartAxis
            {
                Title = string.Format(Resources.TotalTimeByStage,
                    Fennorix.Common.Properties.Resources.ResourceManager.GetString(timeUnit.ToString()).ToLower())
            };
            result.Layout.XAxis = new ChartAxis {Title = string.Empty};

            foreach (var flowTracking in flowTrackingList)
            {
                // Same on-time, late and excess splitting as the single-stage chart, but with no
                // remaining-time fillers.
                var value = (decimal)Math.Min(flowTracking.TotalDays, flowTracking.ExpectedDays);
                if (timeUnit != TimeUnit.Days)
                    value = GetChartValue((decimal)Math.Min(flowTracking.TotalHours, flowTracking.ExpectedHours), timeUnit);

                // The stage name goes in the first parameter and the numeric string in the second.
                // The trace therefore gets the stage name on X and the value on Y, and the stage
                // id is added as its name key.
                var chartTrace = GetChartTrace(flowTracking.Name, value.ToString(CultureInfo.InvariantCulture),
                    Qframework.Common.GlobalizationHelper.GetFriendlyName(StageStatus.OnTime,
                        Fennorix.Common.Properties.Resources.ResourceManager), flowTracking.StageId);
                chartTrace.Marker = new ChartMarker { Color = "#86b91a" };
                result.Data.Add(chartTrace);

                if (timeUnit != TimeUnit.Days && flowTracking.TotalHours > flowTracking.ExpectedHours ||
                    timeUnit == TimeUnit.Days && flowTracking.TotalDays > flowTracking.ExpectedDays)
                {
                    var value2 = (decimal)Math.Min(flowTracking.TotalDays - flowTracking.ExpectedDays,
                        flowTracking.MaximumDays - flowTracking.ExpectedDays);
                    if (timeUnit != TimeUnit.Days)
                        value2 = GetChartValue(
                            (decimal)Math.Min(flowTracking.TotalHours - flowTracking.ExpectedHours,
                                flowTracking.MaximumHours - flowTracking.ExpectedHours), timeUnit);

                    var late = GetChartTrace(flowTracking.Name, value2.ToString(CultureInfo.InvariantCulture),
                        Qframework.Common.GlobalizationHelper.GetFriendlyName(StageStatus.Late,
                            Fennorix.Common.Properties.Resources.ResourceManager), flowTracking.StageId);
                    late.Marker = new ChartMarker { Color = "#fbc658" };
                    result.Data.Add(late);
                }

                if (timeUnit != TimeUnit.Days && flowTracking.TotalHours > flowTracking.MaximumHours ||
                    timeUnit == TimeUnit.Days && flowTracking.TotalDays > flowTracking.MaximumDays)
                {
                    var value3 = (decimal)(flowTracking.TotalDays - flowTracking.MaximumDays);
                    if (timeUnit != TimeUnit.Days)
                        value3 = GetChartValue((decimal)(flowTracking.TotalHours - flowTracking.MaximumHours), timeUnit);

                    var chartMax = GetChartTrace(flowTracking.Name, value3.ToString(CultureInfo.InvariantCulture),
                        Qframework.Common.GlobalizationHelper.GetFriendlyName(StageStatus.LateExcess,
                            Fennorix.Common.Properties.Resources.ResourceManager), flowTracking.StageId);
                    chartMax.Marker = new ChartMarker { Color = "#f12f25" };
                    result.Data.Add(chartMax);
                }
            }

            return result;
        }

        /// <summary>
        /// Builds a horizontal bar whose marker gets the given colour and a size of 16. The name is
        /// placed twice in Values. Unlike the other overloads, it does not check for empty input.
        /// </summary>
        private static ChartTrace GetChartTrace(string value, string name, string color)
        {
            var chartTrace = new ChartTrace
            {
                Type = ChartTraceType.Bar,
                Orientation = ChartBarOrientation.H,
                Name = name
            };
            chartTrace.Values = new List<object>
            {
                name,
                name
            };
            chartTrace.X = new List<object> {value};
            chartTrace.Y = new List<object> {Resources.Stage};
            chartTrace.Marker = new ChartMarker {Color = color, Size = new List<decimal> {16}};

            return chartTrace;
        }

        /// <summary>
        /// Builds a horizontal bar segment placed on the shared stage label. Callers set the marker
        /// afterwards.
        /// </summary>
        private static ChartTrace GetChartTrace(string value, string name)
        {
            var chartTrace = new ChartTrace
            {
                Type = ChartTraceType.Bar,
                Orientation = ChartBarOrientation.H
            };
            // On an empty value or name it returns a bare bar with no data, which adds nothing
            // visible to the stack.
            if (string.IsNullOrEmpty(value) || string.IsNullOrEmpty(name))
                return chartTrace;

            chartTrace.Name = name;
            chartTrace.Values = new List<object>
            {
                name
            };
            chartTrace.X = new List<object> {value};
            chartTrace.Y = new List<object> {Resources.Stage};

            return chartTrace;
        }

        /// <summary>
        /// Builds a vertical bar segment. It skips all data when any string argument is empty, for
        /// example a stage with no name.
        /// </summary>
        private static ChartTrace GetChartTrace(string value, string dataKey, string stackName, Guid dataKeyGuid)
        {
            var chartTrace = new ChartTrace()
            {
                Type = ChartTraceType.Bar,
                Orientation = ChartBarOrientation.V
            };
            if (string.IsNullOrEmpty(dataKey) || string.IsNullOrEmpty(stackName) || string.IsNullOrEmpty(value))
                return chartTrace;

            // The trace name joins the status and the first argument with a newline, giving a
            // two-line label.
            chartTrace.Name = stackName + "\n" + value;
            chartTrace.Values = new List<object>
            {
                stackName
            };
            chartTrace.NameKeys = new List<object>
            {
                dataKeyGuid
            };
            // The first argument goes on X and dataKey on Y, so the meaning of each axis depends
            // on how callers order these strings.
            chartTrace.X = new List<object> {value};
            chartTrace.Y = new List<object> {dataKey};

            return chartTrace;
        }

        /// <summary>
        /// Chooses a unit for durations under one day: whole hours from 1 hour, minutes from
        /// roughly one minute (1/60 hour), and seconds below that.
        /// </summary>
        private static TimeUnit GetFlowTrackingTimeUnit(decimal maxHours)
        {
            if (maxHours >= 1)
                return TimeUnit.Hours;
            if (maxHours >= 0.0166666666666667m)
                return TimeUnit.Minutes;

            return TimeUnit.Seconds;
        }

        /// <summary>
        /// Converts an hour figure into the chosen unit. For example, 0.25 hours gives 900 as
        /// seconds or 15 as minutes. Hours, and any other unit, pass through unchanged.
        /// </summary>
        private static decimal GetChartValue(decimal value, TimeUnit timeUnit)
        {
            switch (timeUnit)
            {
                case TimeUnit.Seconds:
                    return value * new decimal(3600);
                case TimeUnit.Minutes:
                    return value * 60;
                default:
                    return value;
            }
        }
    }
}
