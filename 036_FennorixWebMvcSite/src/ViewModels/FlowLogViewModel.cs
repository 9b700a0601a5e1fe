using Fennorix.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow's history page.
    /// </summary>
    public class FlowLogViewModel : FlowViewModelBase
    {
        public FlowLogModel FlowLogModel { get; set; }
    }
}
