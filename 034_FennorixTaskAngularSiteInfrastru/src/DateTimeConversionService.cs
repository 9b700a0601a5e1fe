using Fennorix.Task.Angular.Site.Domain.Data;
using Fennorix.Task.Angular.Site.Domain.Flows;
using Fennorix.Task.Angular.Site.Domain.Localization;
using Fennorix.Task.Angular.Site.Domain.Tasks;
using System.Globalization;

namespace Fennorix.Task.Angular.Site.Infrastructure.SellaTor;

/// <summary>
/// Converts DateTime values between system timezone and UTC for domain data sources.
/// Domain data sources always return DateTime in UTC format, but the SP processes
/// dates assuming system timezone. These methods handle the conversion.
/// </summary>
public class DateTimeConversionService : IDateTimeConversionService
{
    private readonly ITimeZoneService _timeZoneService;

    public DateTimeConversionService(ITimeZoneService timeZoneService)
    {
        _timeZoneService = timeZoneService;
    }

    /// <summary>
    /// Normalizes UTC datetime values from domain data sources to system timezone offset values.
    /// Domain data sources always return DateTime in UTC format, but contain local datetime values.
    /// This UTC values are local datetimes converted to string.
    /// </summary>
    /// <param name="data">List of key-value pairs from domain data source</param>
    /// <returns>List with DateTime values converted to system timezone offset</returns>
    public List<KeyValuePair<Guid, string>> NormalizeDataIdsWithValues(List<KeyValuePair<Guid, string>> data)
    {
        if (data == null || data.Count == 0)
        {
            return data;
        }

        var systemTimeZone = _timeZoneService.SystemTimeZone;
        var normalizedData = new List<KeyValuePair<Guid, string>>(data.Count);

        // Process each KeyValuePair to convert date values
        foreach (var kvp in data)
        {
            var value = kvp.Value;

            // Skip null or empty values
            if (string.IsNullOrWhiteSpace(value))
            {
                normalizedData.Add(kvp);
                continue;
            }

            // Date-only and time-only values are kept as they are
            if (LooksLikeDateOnly(value) || LooksLikeTimeOnly(value))
            {
                normalizedData.Add(kvp);
                continue;
            }

            // Try to parse as DateTimeOffset (with offset info from domain data source with TIMESTAMP TZ support)
            if (TryParseDateTimeOffset(value, out var dateTimeOffset))
            {
                // Extract UTC datetime from the offset value
                var utcDateTime = dateTimeOffset.UtcDateTime;

                // Get the system timezone offset for that instant
                var timeZoneOffset = systemTimeZone.GetUtcOffset(utcDateTime);

                // Convert to system timezone to get the correct local datetime
                var localDateTimeOffset = new DateTimeOffset(utcDateTime, TimeSpan.Zero).ToOffset(timeZoneOffset);

                // Format as ISO 8601 string WITHOUT timezone offset (e.g., "2025-11-27T22:30:00.0000000")
                // This matches the format of currently handled DateTime values
                // The service and SP will interpret this as system timezone datetime
                var normalizedValue = DateTime.SpecifyKind(localDateTimeOffset.DateTime, DateTimeKind.Unspecified)
                    .ToString("o", CultureInfo.InvariantCulture);

                normalizedData.Add(new KeyValuePair<Guid, string>(kvp.Key, normalizedValue));
            }
            // Try to parse as DateTime (legacy format: DATETIME for old domain data sources and user variables)
            else if (DateTime.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var dateTime))
            {
                // Handle DateTime values that lost timezone information (legacy format: DATETIME for old domains and user variables)
                var utcDateTime = dateTime.Kind == DateTimeKind.Utc
                    ? dateTime
                    : dateTime.Kind == DateTimeKind.Unspecified
                        ? DateTime.SpecifyKind(dateTime, DateTimeKind.Utc)
                        : dateTime.ToUniversalTime();

                // Get the system timezone offset for that instant
                var timeZoneOffset = systemTimeZone.GetUtcOffset(utcDateTime);

                // For the system timezone
                var localDateTimeOffset = new DateTimeOffset(utcDateTime, TimeSpan.Zero).ToOffset(timeZoneOffset);

                // Format as ISO 8601 string WITHOUT timezone offset (e.g., "2025-11-27T22:30:00.0000000")
                // This matches the format of currently handled DateTime values
                // The service and SP will interpret this as system timezone datetime
                var normalizedValue = DateTime.SpecifyKind(localDateTimeOffset.DateTime, DateTimeKind.Unspecified)
                    .ToString("o", CultureInfo.InvariantCulture);

                normalizedData.Add(new KeyValuePair<Guid, string>(kvp.Key, normalizedValue));
            }
            else
            {
                // Not a date value, keep as-is
                normalizedData.Add(kvp);
            }
        }

        return normalizedData;
    }

    /// <summary>
    /// Adjusts FlowData values in TaskRenderInfo from system timezone to UTC
    /// </summary>
    /// <param name="info">The TaskRenderInfo to adjust</param>
    public void AdjustTaskRenderInfoToUtc(TaskRenderInfo info)
    {
        if (info == null)
        {
            return;
        }

        var systemTimeZone = _timeZoneService.SystemTimeZone;

        // Adjust FlowData values
        if (info.FlowDatas != null)
        {
            // Values are replaced in place, so the caller's object is changed and no copy is made.
            foreach (var flowData in info.FlowDatas)
            {
                flowData.Value = ConvertValueToUtc(flowData.Value, systemTimeZone);
            }
        }
    }

    /// <summary>
    /// Adjusts FlowData values in StartFlowRenderInfo from system timezone to UTC
    /// </summary>
    /// <param name="info">The StartFlowRenderInfo to adjust</param>
    public void AdjustStartFlowRenderInfoToUtc(StartFlowRenderInfo info)
    {
        if (info == null)
        {
            return;
        }

        var systemTimeZone = _timeZoneService.SystemTimeZone;

        // Adjust FlowData values
        if (info.FlowDatas != null)
        {
            // Same in-place rewrite as for TaskRenderInfo. A null FlowDatas is left as it is.
            foreach (var flowData in info.FlowDatas)
            {
                flowData.Value = ConvertValueToUtc(flowData.Value, systemTimeZone);
            }
        }
    }

    /// <summary>
    /// Converts a DateTime or DateTimeOffset value from system timezone to UTC
    /// </summary>
    private static object ConvertValueToUtc(object value, TimeZoneInfo systemTz)
    {
        if (value == null)
        {
            return null;
        }

        // Handle string values (might be JSON-serialized dates)
        if (value is string stringValue)
        {
            if (LooksLikeDateOnly(stringValue) || LooksLikeTimeOnly(stringValue))
            {
                return stringValue;
            }
            // DateTimeStyles.None plus SpecifyKind drops any Kind the parse produced, so the text
            // is always read as system-zone time. For example, "2025-11-27T22:30:00" in UTC+01:00
            // becomes "2025-11-27T21:30:00.0000000Z".
            if (DateTime.TryParse(stringValue, CultureInfo.InvariantCulture, DateTimeStyles.None, out var parsedDate))
            {
                // ConvertTimeToUtc throws for a local time that does not exist in systemTz, such
                // as one inside a spring-forward gap.
                var utcDate = TimeZoneInfo.ConvertTimeToUtc(DateTime.SpecifyKind(parsedDate, DateTimeKind.Unspecified), systemTz);
                return utcDate.ToString("o", CultureInfo.InvariantCulture);
            }
            return stringValue;
        }

        // Handle DateTime values
        if (value is DateTime dateTime)
        {
            // If DateTime has no kind specified, assume system timezone
            if (dateTime.Kind == DateTimeKind.Unspecified)
            {
                // An Unspecified value is read as system-zone time, and the result is marked Utc.
                return DateTime.SpecifyKind(TimeZoneInfo.ConvertTimeToUtc(dateTime, systemTz), DateTimeKind.Utc);
            }

            // If already UTC, return as-is
            if (dateTime.Kind == DateTimeKind.Utc)
            {
                return dateTime;
            }

            // If Local, convert to UTC
            return dateTime.ToUniversalTime();
        }

        // Handle DateTimeOffset values
        if (value is DateTimeOffset dateTimeOffset)
        {
            // Only the offset changes to zero; the instant stays the same.
            return dateTimeOffset.ToUniversalTime();
        }

        // Not a date value, return as-is
        return value;
    }

    /// <summary>
    /// Determines if a string looks like a date-only value in "yyyy-MM-dd" format
    /// </summary>
    private static bool LooksLikeDateOnly(string value)
    {
        // The cheap length and dash checks run first, so the exact parse only runs on 10-character
        // candidates.
        return value.Length == 10 &&
               value[4] == '-' &&
               value[7] == '-' &&
               DateTime.TryParseExact(value, "yyyy-MM-dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out _);
    }

    private static bool TryParseDateTimeOffset(string value, out DateTimeOffset dto)
    {
        // Text with no offset is read as UTC, so plain date-time strings also
        // succeed here.
        return DateTimeOffset.TryParse(value, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out dto);
    }

    /// <summary>
    /// Only length and colon positions are checked, not digits. "22:30" and "22:30:15" match, and
    /// so does any text of that shape. A null input gives false.
    /// </summary>
    private static bool LooksLikeTimeOnly(string value)
    {
        var hasSeconds = value?.Length == 8 && value[2] == ':' && value[5] == ':';
        var onlyHourMinutes = value?.Length == 5 && value[2] == ':';
        return hasSeconds || onlyHourMinutes;
    }
}
