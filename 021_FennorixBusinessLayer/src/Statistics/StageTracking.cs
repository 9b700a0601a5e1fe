/*
 * Holds one stage's actual totals beside expected and maximum values, each given in both hours and
 * days.
 */
using System;

namespace Fennorix.BusinessLayer.Statistics
{
    public class StageTracking
    {
        public Guid StageId { get; set; }
        public String Name { get; set; }
        /// <summary>
        /// Values here are doubles, unlike the decimal totals in StageDispersion.
        /// </summary>
        public Double TotalHours { get; set; }
        public Double ExpectedHours { get; set; }
        public Double MaximumHours { get; set; }
        public Double TotalDays { get; set; }
        public Double ExpectedDays { get; set; }
        public Double MaximumDays { get; set; }
    }
}
