using System;
using System.Globalization;

namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// The text of a UTC time with its offset, as SQL Server reads a datetimeoffset string; on Oracle the
		/// TIMESTAMP WITH TIME ZONE expression of it.
		/// </summary>
		public static string ForDateTimeOffset(DateTime value)
		{
			string text = new DateTimeOffset(DateTime.SpecifyKind(value, DateTimeKind.Utc)).ToString("yyyy-MM-dd HH:mm:ss.fff zzz", CultureInfo.InvariantCulture);
			return ProviderType == DataProvider.Oracle ? "TO_TIMESTAMP_TZ('" + text + "', 'YYYY-MM-DD HH24:MI:SS.FF TZH:TZM')" : text;
		}
	}
}
