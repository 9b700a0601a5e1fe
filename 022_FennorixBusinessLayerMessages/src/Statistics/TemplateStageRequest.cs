using System;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    /// <summary>
    /// Statistics of one stage of a template (the package) over a time interval.
    /// </summary>
    [Serializable]
    public class TemplateStageRequest : TimeIntervalStatsRequest
    {
        public Guid StageId { get; set; }
    }
}
