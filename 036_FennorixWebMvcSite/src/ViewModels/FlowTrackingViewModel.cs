namespace Fennorix.Web.Mvc.Site.ViewModels
{
    /// <summary>
    /// A flow's tracking page: its steps' rows, and whether it has stages to show.
    /// </summary>
    public class FlowTrackingViewModel : FlowViewModelBase
    {
        public TableData FlowTracking { get; set; }
        public bool ShowStages { get; set; }
        public bool IsManageFlowsAllowed { get; set; }
    }
}
