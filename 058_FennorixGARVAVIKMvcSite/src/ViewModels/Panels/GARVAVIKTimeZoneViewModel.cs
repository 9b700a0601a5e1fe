using Fennorix.Shared.Mvc.Site.Panels;

namespace Fennorix.GARVAVIK.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The shared time zone panel in the organization site.
    /// </summary>
    public class GARVAVIKTimeZoneViewModel : TimeZoneViewModel
    {
    }
}
