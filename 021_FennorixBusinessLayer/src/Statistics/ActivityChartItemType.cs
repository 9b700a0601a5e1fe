namespace Fennorix.BusinessLayer.Statistics
{
    /// <summary>
    /// What an activity chart counts per time slice: started and ended flows, or tasks.
    /// </summary>
    public enum ActivityChartItemType
    {
        Flow,
        Task
    }
}
