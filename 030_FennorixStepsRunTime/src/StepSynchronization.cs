using System;
using Fennorix.BusinessLayer.Flows;
using Fennorix.Common;
using Fennorix.Steps.Configuration;
using Qframework.Common;

namespace Fennorix.Steps.RunTime
{
    /// <summary>
    /// What a waiting step waits for: the event of another step of its flow, or a time.
    /// </summary>
    public static class StepSynchronization
    {
        /// <summary>
        /// The thread's current step waits for the event of the template step: the flow keeps the
        /// handler until the waiting step removes it.
        /// </summary>
        public static void AddNotificationEvent(FlowThread thread, Guid templateStepId, EventType eventType)
        {
            thread.Flow.AddEventHandler(thread.CurrentStep.Id, templateStepId);
        }

        /// <summary>
        /// The UTC time the step waits until: a fixed date, a span after the step started, or a
        /// date or number of time units held in the flow's data; DateTime.MinValue when that data
        /// has no value.
        /// </summary>
        public static DateTime GetDateToWait(FlowStep step, TimeInfo time)
        {
            switch (time.InfoType)
            {
                case TimeInfoType.FixedDateTime:
                    return time.RealDateTime;
                case TimeInfoType.Duration:
                    return step.TimeStarted.Add(time.TimeSpan);
                case TimeInfoType.DateData:
                    FlowData date = step.Flow.FindData(time.DataId);
                    return date == null || string.IsNullOrEmpty(date.Value) ? DateTime.MinValue : GlobalizationHelper.ParseDateTimeOffset(date.Value).UtcDateTime;
                case TimeInfoType.NumericData:
                    FlowData number = step.Flow.FindData(time.DataId);
                    if (number == null || string.IsNullOrEmpty(number.Value))
                        return DateTime.MinValue;
                    double units = Convert.ToDouble(GlobalizationHelper.ParseDecimal(number.Value));
                    switch (time.TimeUnits)
                    {
                        case TimeUnit.Days:
                        case TimeUnit.Day:
                            return step.TimeStarted.AddDays(units);
                        case TimeUnit.Hours:
                        case TimeUnit.Hour:
                            return step.TimeStarted.AddHours(units);
                        case TimeUnit.Minutes:
                            return step.TimeStarted.AddMinutes(units);
                        default:
                            return step.TimeStarted.AddSeconds(units);
                    }
                default:
                    return DateTime.MinValue;
            }
        }
    }
}
