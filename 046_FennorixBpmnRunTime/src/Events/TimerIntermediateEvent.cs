/*
 * Delays a flow thread until a computed UTC moment. Execute begins the step and leaves the thread
 * Pending with zero delay so EvaluateWait runs next. EvaluateWait computes the target date in one
 * of two ways: through StepSynchronization when no calendar is configured, or through
 * GetCalendarDateToWait against a calendar loaded for the tenant. Once that date has passed, it
 * ends the step and continues on all standard connectors. Otherwise it stays Pending with the
 * remaining time as its delay. The date is recomputed on each evaluation from the step's start
 * time, configuration and flow data.
 */
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.Bpmn.Configuration.Events;
using Fennorix.Common;
using Fennorix.DataLayer;
using Fennorix.Steps.Configuration;
using Fennorix.Steps.RunTime;
using Fennorix.Steps.RunTime.Interfaces;
using System;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.Bpmn.RunTime.Events
{
    [ManageData]
    public class TimerIntermediateEvent : StepBase
    {
        public TimerIntermediateEvent()
            : base(new TimerIntermediateEventConfiguration())
        {
        }

        public override FlowStepConnection Execute(FlowThread thread, Guid tenantId)
        {
            BeginExecute(thread);
            thread.ThreadStatus = ThreadStatus.Pending;
            thread.Delay = TimeSpan.Zero;
            //This setting of time causes the method EvaluateWait to be called.
            return null;
        }

        public override FlowStepConnection EvaluateWait(FlowThread thread, Guid tenantId)
        {
            var config = (TimerIntermediateEventConfiguration)Configuration;
            DateTime waitDate;
            // Guid.Empty marks "no calendar configured".
            if (config.CalendarId == Guid.Empty)
            {
                waitDate = StepSynchronization.GetDateToWait(thread.CurrentStep, config.TimeInfo);
            }
            else
            {
                var calendar = new Calendar(config.CalendarId);
                // The calendar is filled from storage for this tenant before any date is derived
                // from it.
                DataAdapterFactory.Instance.GetCalendarDataAdapter(tenantId).Fill(calendar, ReadContext);
                waitDate = GetCalendarDateToWait(thread.CurrentStep, config.TimeInfo, calendar);
            }
            DateTime now = TimestampFactory.Instance.UTCNow;
            // The comparison is strict, so a date equal to now waits once more with zero delay. A
            // DateTime.MinValue from GetCalendarDateToWait is earlier than any now, so the step
            // ends on this evaluation.
            if (waitDate < now)
            {
                EndExecute(thread);
                thread.ThreadStatus = ThreadStatus.Ready;
                thread.Delay = TimeSpan.Zero;
                return new FlowStepConnection(StepConfigBase.GetAllStandardConnectorNames());
            }
            thread.ThreadStatus = ThreadStatus.Pending;
            // For example, a waitDate of 12:30 UTC with now at 12:00 gives a 30-minute delay
            // before the next evaluation.
            thread.Delay = waitDate.Subtract(now);
            return null;
        }

        /// <summary>
        /// Maps each TimeInfo kind to a UTC date through the calendar. Unhandled kinds, and data
        /// that is missing, of the wrong type or empty, yield DateTime.MinValue.
        /// </summary>
        private static DateTime GetCalendarDateToWait(FlowStep step, TimeInfo time, Calendar calendar)
        {
            switch (time.InfoType)
            {
                case TimeInfoType.FixedDateTime:
                    return calendar.GetDateTimeUTC(time.RealDateTime);
                case TimeInfoType.Duration:
                    // Day durations on a valid calendar are passed as a whole day count, so a
                    // TimeSpan of 3 days 5 hours gives 3. Any other duration is passed as the full
                    // TimeSpan.
                    if (time.TimeUnits == TimeUnit.Days && calendar != null && calendar.IsValid())
                        return calendar.GetDateTimeUTC(step.TimeStarted, time.TimeSpan.Days);
                    return calendar.GetDateTimeUTC(step.TimeStarted, time.TimeSpan);
                case TimeInfoType.DateData:
                    var fdDate = step.Flow.FindData(time.DataId);
                    // Only flow data typed DateTime and holding a non-empty value is used.
                    if (fdDate != null && fdDate.TemplateData.DataType == typeof(DateTime) && !string.IsNullOrEmpty(fdDate.Value))
                    {
                        var date = GlobalizationHelper.ParseDateTimeOffset(fdDate.Value);
                        // Date-and-time values are converted by the calendar. Date-only values get
                        // the calendar's fixed notification time of day added and are converted to
                        // UTC from the calendar's time zone.
                        if (fdDate.TemplateData.ControlType != ControlType.DateOnlyPicker)
                            return calendar.GetDateTimeUTC(date.UtcDateTime);
                        //We must take care of timezones
                        return TimeZoneHelper.ConvertTimeToUTC(date.Add(calendar.FixedDateNotificationTime.TimeOfDay).DateTime, calendar.TimeZone);
                    }
                    return DateTime.MinValue; //We return this kind of date to mean it will never meet 'now'
                case TimeInfoType.NumericData:
                    var fdNum = step.Flow.FindData(time.DataId);
                    if (fdNum != null && fdNum.TemplateData.DataType == typeof(decimal) && !string.IsNullOrEmpty(fdNum.Value))
                    {
                        // The stored decimal is parsed with the globalization helper and converted
                        // to double for the TimeSpan factory methods.
                        var num = Convert.ToDouble(GlobalizationHelper.ParseDecimal(fdNum.Value));
                        // A unit outside the four handled leaves ts at zero, so the result is the
                        // step start time as mapped by the calendar.
                        TimeSpan ts = TimeSpan.Zero;
                        switch (time.TimeUnits)
                        {
                            case TimeUnit.Days:
                                if (calendar != null && calendar.IsValid())
                                    return calendar.GetDateTimeUTC(step.TimeStarted, Convert.ToInt32(num));
                                ts = TimeSpan.FromDays(num);
                                break;
                            case TimeUnit.Hours:
                                ts = TimeSpan.FromHours(num);
                                break;
                            case TimeUnit.Minutes:
                                ts = TimeSpan.FromMinutes(num);
                                break;
                            case TimeUnit.Seconds:
                                ts = TimeSpan.FromSeconds(num);
                                break;
                        }
                        return calendar.GetDateTimeUTC(step.TimeStarted, ts);
                    }
                    return DateTime.MinValue; //We return this kind of date to mean it will never meet 'now'
                default:
                    return DateTime.MinValue;
            }
        }

        protected override void SetExecutionPoints(StepConfigBase configuration)
        {
            // A timer step is charged 2 execution points.
            base.CurrentExecutionPoints = 2.0m;
        }
    }
}
