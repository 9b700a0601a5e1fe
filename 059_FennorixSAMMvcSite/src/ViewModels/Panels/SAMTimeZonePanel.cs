using Fennorix.Shared.Mvc.Site.Panels;

namespace Fennorix.SAM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The shared time zone panel in the system admin site.
    /// </summary>
    public class SAMTimeZonePanel : TimeZoneViewModel
    {
    }
}
