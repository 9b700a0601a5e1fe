using System;
using System.Xml.Serialization;
using Fennorix.Common;

namespace Fennorix.BusinessLayer.Messages.Templates
{
    /// <summary>
    /// A point or span of time: a fixed date, a span in time units, or the value of a data; it may
    /// recur.
    /// </summary>
    [Serializable]
    public class TimeInfoMessage
    {
        [XmlAttribute]
        public TimeInfoType InfoType { get; set; }

        [XmlAttribute]
        public DateTime DateTime { get; set; }

        [XmlIgnore]
        public TimeSpan TimeSpan { get; set; }

        [XmlAttribute]
        public long TimeSpanTicks
        {
            get { return TimeSpan.Ticks; }
            set { TimeSpan = new TimeSpan(value); }
        }

        [XmlAttribute]
        public TimeUnit TimeUnits { get; set; }

        [XmlAttribute]
        public Guid DataId { get; set; }

        [XmlAttribute]
        public bool Recurrent { get; set; }
    }
}
