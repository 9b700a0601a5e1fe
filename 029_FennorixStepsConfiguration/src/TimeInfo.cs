/*
 * Describes a point in time or a span for a step, together with a recurrence flag, a data Guid and
 * a time unit, and it can be serialized to XML and JSON. The date is kept as a DateTime but is
 * exposed to serializers as an invariant-culture offset string. The span is exposed as a tick
 * count.
 */
namespace Fennorix.Steps.Configuration
{
	using System;

	using Newtonsoft.Json;
	using Newtonsoft.Json.Converters;
	using Fennorix.Common;
	using Qframework.Common;
	using System.Globalization;
	using System.Xml.Serialization;

	[Serializable]
	public class TimeInfo
	{
		private TimeInfoType _InfoType;
		/// <summary>
		/// Initialised from TimestampFactory.Instance.UTCNow, so an instance built with the
		/// parameterless constructor starts at that timestamp rather than at DateTime.MinValue.
		/// </summary>
		private DateTime _DateTime = TimestampFactory.Instance.UTCNow;
		private TimeSpan _TimeSpan;
		private bool _Recurrent;
		private Guid _DataId;
		private Fennorix.Common.TimeUnit _TimeUnits;

		public TimeInfo()
		{
		}

		public TimeInfo(TimeInfoType type, DateTime date, TimeSpan timeSpan, bool recurrent, Guid dataId, TimeUnit timeUnits)
		{
			_InfoType = type;
			_DateTime = date;
			_TimeSpan = timeSpan;
			_Recurrent = recurrent;
			_DataId = dataId;
			_TimeUnits = timeUnits;
		}

		[JsonConverter(typeof(StringEnumConverter))]
		[XmlAttribute]
		public TimeUnit TimeUnits
		{
			get { 
				return _TimeUnits;
			}
			set { 
				_TimeUnits = value;
			}
		}

		[XmlAttribute("DataID")]
		public Guid DataId
		{
			get { 
				return _DataId;
			}
			set { 
				_DataId = value;
			}
		}

		[XmlAttribute]
		[JsonConverter(typeof(StringEnumConverter))]
		public TimeInfoType InfoType
		{
			get { 
				return _InfoType;
			}
			set { 
				_InfoType = value;
			}
		}

		[XmlAttribute]
		public string DateTime
		{
			// Builds a DateTimeOffset whose offset follows the stored value's Kind (zero for Utc,
			// the local offset otherwise), then formats it with the invariant culture.
			get { 
				return new DateTimeOffset(this._DateTime).ToString(CultureInfo.InvariantCulture);
			}
			set { 
				// Parsing normalises to UTC: a string with offset +02:00 is stored two hours
				// earlier with Kind Utc, and a null or unparsable string throws.
				DateTimeOffset dtOffset = DateTimeOffset.Parse(value, CultureInfo.InvariantCulture);
				_DateTime = dtOffset.UtcDateTime;
			}
		}

		/// <summary>
		/// Gets the real date time when this time info behaves in a recurrent mode.
		/// </summary>
		/// <value>The real date time.</value>
		[JsonIgnore]
		[XmlIgnore]
		public System.DateTime RealDateTime
		{
			// Returns the stored value without the string round trip, and both serializers ignore
			// it, so the time is written only once, through DateTime.
			get { 
				return _DateTime;
			}
		}

		[XmlIgnore]
		public System.TimeSpan TimeSpan
		{
			get { 
				return _TimeSpan;
			}
			set { 
				_TimeSpan = value;
			}
		}

		/// <summary>
		/// This property exists because XMLSerializer by any mean can't serialize a TimeSpan
		/// </summary>
		/// <value>The time span ticks.</value>
		[XmlAttribute]
		public long TimeSpanTicks
		{
			get { 
				// One minute is stored as 600000000 ticks of 100 ns each, and the setter rebuilds
				// the TimeSpan from that count.
				return _TimeSpan.Ticks;
			}
			set { 
				_TimeSpan = new TimeSpan(value);
			}
		}

		[XmlAttribute]
		public bool Recurrent
		{
			get { 
				return _Recurrent;
			}
			set { 
				_Recurrent = value;
			}
		}

		public TimeInfo Copy()
		{
			// Returns a shallow, field-by-field copy, and the as cast cannot yield null because
			// the clone has this object's type.
			return MemberwiseClone() as TimeInfo;
		}
	}
}
