/*
 * Holds one stage's id and name with total, expected and maximum durations, each in hours and in
 * days as doubles; nothing here keeps each hours/days pair consistent.
 */
using Fennorix.BusinessLayer.Models;
using System;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class StageTrackingResponse
    {
        public Guid StageId { get; set; }
        public string Name { get; set; }
        public double TotalHours { get; set; }
        public double ExpectedHours { get; set; }
        public double MaximumHours { get; set; }
        public double TotalDays { get; set; }
        public double ExpectedDays { get; set; }
        public double MaximumDays { get; set; }
    }
}
