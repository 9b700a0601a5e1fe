using System;

namespace Fennorix.BusinessLayer.Statistics
{
    /// <summary>
    /// Time one flow spent in a stage, used to show spread across flows.
    /// </summary>
    public class StageDispersion
    {
        /// <summary>
        /// Identifier for flow
        /// </summary>
        public Guid FlowId { get; set; }
        /// <summary>
        /// Start date of stage
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Sum of stage hours
        /// </summary>
        public decimal TotalHours { get; set; }
        /// <summary>
        /// Sum of stage days
        /// </summary>
        public decimal TotalDays { get; set; }
    }
}
