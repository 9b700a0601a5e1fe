namespace Fennorix.Task.Angular.Site.Domain.Localization;

public interface ITimeZoneService
{
    /// <summary>
    /// One system-wide time zone; the property takes no user or tenant.
    /// </summary>
    TimeZoneInfo SystemTimeZone { get; }
}
