/*
 * Resolves the time zone once, in the constructor, from the App:SystemTimeZone setting and exposes
 * it read-only as SystemTimeZone. Construction throws if the setting is blank or missing, or if
 * the system cannot find or read the id. Resolving the service then fails rather than yielding an
 * instance without a zone.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;

namespace Fennorix.Task.Angular.Site.Domain.Localization;

public class TimeZoneService : ITimeZoneService
{
    public TimeZoneInfo SystemTimeZone { get; }

    public TimeZoneService(IConfiguration configuration, ILogger<TimeZoneService> logger)
    {
        var handlerTimeZoneId = configuration["App:SystemTimeZone"];

        if (!string.IsNullOrWhiteSpace(handlerTimeZoneId))
        {
            try
            {
                SystemTimeZone = TimeZoneInfo.FindSystemTimeZoneById(handlerTimeZoneId);
            }
            catch (TimeZoneNotFoundException ex)
            {
                // Not-found and invalid ids are logged as critical and any other lookup error as
                // an error. Every branch logs the configured id and rethrows with throw;, which
                // keeps the original stack trace.
                logger.LogCritical(ex, "Configured time zone '{TimeZoneId}' not found.", handlerTimeZoneId);
                throw;
            }
            catch (InvalidTimeZoneException ex)
            {
                logger.LogCritical(ex, "Configured time zone '{TimeZoneId}' is invalid.", handlerTimeZoneId);
                throw;
            }
            catch (Exception ex)
            {
                logger.LogError(ex, "An error occurred while retrieving the system time zone with ID '{TimeZoneId}'.", handlerTimeZoneId);
                throw;
            }
        }
        else
        {
            throw new InvalidTimeZoneException("System Time Zone configuration is missing.");
        }
    }
}
