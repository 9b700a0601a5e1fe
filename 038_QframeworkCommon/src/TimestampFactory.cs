using System;

namespace Qframework.Common
{
	/// <summary>
	/// The clock every component reads; Instance can be replaced to move time.
	/// </summary>
	public class TimestampFactory
	{
		public static TimestampFactory Instance { get; set; } = new TimestampFactory();

		public virtual DateTime Now
		{
			get { return DateTime.Now; }
		}

		public virtual DateTime UTCNow
		{
			get { return DateTime.UtcNow; }
		}
	}
}
