using Fennorix.BackEnd.BusinessActions.Lists;

namespace Fennorix.Backend.API.Controllers
{
    /// <summary>
    /// The chart action of WebSiteController.2.cs, declared in WebSiteController.cs, which is out of the
    /// build (README); this declaration goes when that file comes in.
    /// </summary>
    public partial class WebSiteController
    {
        protected ChartAction ChartAction { get { return new ChartAction(ActionId); } }
    }
}
