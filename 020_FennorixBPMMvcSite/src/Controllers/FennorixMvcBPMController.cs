namespace Fennorix.Mvc
{
    /// <summary>
    /// The designer's controller base under the name LayoutController gives it; it is the site's
    /// <see cref="Fennorix.BPM.Mvc.Site.Controllers.BPMController"/>.
    /// </summary>
    public abstract class BPMController : Fennorix.BPM.Mvc.Site.Controllers.BPMController
    {
    }
}
