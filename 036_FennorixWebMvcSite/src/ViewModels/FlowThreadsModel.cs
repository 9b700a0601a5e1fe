namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow's threads page; the threads are read by its grid.
    /// </summary>
    public class FlowThreadsModel : FlowViewModelBase
    {
        public bool IsManageFlowsAllowed { get; set; }
    }
}
