using System;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    /// <summary>
    /// Flow load by flag, optionally of the flows in one status only.
    /// </summary>
    [Serializable]
    public class FlowLoadByFlagStatsRequest : TimeIntervalStatsRequest
    {
        public FlowStatus? FlowStatus { get; set; }
    }
}
