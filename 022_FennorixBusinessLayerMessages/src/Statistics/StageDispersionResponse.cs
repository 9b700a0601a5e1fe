/*
 * Pairs a flow id and start date with decimal hour and day totals; neither total is computed here.
 */
using System;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class StageDispersionResponse
    {
        public Guid FlowId { get; set; }
        public DateTime StartDate { get; set; }
        public decimal TotalHours { get; set; }
        public decimal TotalDays { get; set; }
    }
}
