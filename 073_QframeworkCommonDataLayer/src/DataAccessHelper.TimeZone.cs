namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// The SQL expression of a UTC date-time column as the time of the user's zone (an IANA or
		/// Windows zone name, as the server knows it; PostgreSQL's columns hold time zones); the column itself when no zone is given.
		/// </summary>
		public static string GetColumnInUserTimeZone(string column, string timeZone)
		{
			if (string.IsNullOrEmpty(timeZone))
				return column;
			string zone = "'" + StringClean(timeZone) + "'";
			switch (ProviderType)
			{
				case DataProvider.SqlServer:
					return "CONVERT(datetime, (" + column + " AT TIME ZONE 'UTC') AT TIME ZONE " + zone + ")";
				case DataProvider.Oracle:
					return "(FROM_TZ(CAST(" + column + " AS TIMESTAMP), 'UTC') AT TIME ZONE " + zone + ")";
				default:
					return "(" + column + " AT TIME ZONE " + zone + ")";
			}
		}
	}
}
