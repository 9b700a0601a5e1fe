/*
 * Pairs a FlowStatus and a text flag with an integer count.
 */
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Statistics
{
    public class FlowLoad
    {
        public FlowStatus Status { get; set; }
        public string Flag { get; set; }
        public int Count { get; set; }
    }
}
