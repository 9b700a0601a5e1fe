/*
 * Adds a count of time units and their DatePart unit to a package stats request; unlike the
 * inherited fields, both serialize as XML elements.
 */
using System;
using System.Xml.Serialization;
using Qframework.BackEnd.Messages;
using Qframework.Common;

namespace Fennorix.BusinessLayer.Messages.Statistics
{
    [Serializable]
    public class TimeIntervalStatsRequest : PackageStatsRequest
    {
        public int TimeUnits { get; set; }
        public DatePart TimeUnitType { get; set; }
    }
}
