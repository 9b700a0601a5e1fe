using Fennorix.Shared.Mvc.Site.Panels;

namespace Fennorix.BPM.Mvc.Site.ViewModels.Panels
{
    /// <summary>
    /// The user's time zone panel of the process designer.
    /// </summary>
    public class BPMTimeZoneViewModel : TimeZoneViewModel
    {
    }
}
