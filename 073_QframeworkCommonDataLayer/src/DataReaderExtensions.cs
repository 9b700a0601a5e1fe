using System.Data;

namespace Qframework.Common.DataLayer
{
	public static class DataReaderExtensions
	{
		/// <summary>
		/// The text of the named column of the current row; null when the column is null.
		/// </summary>
		public static string ReadStringOrDefault(this IDataReader reader, string column)
		{
			object value = reader[column];
			return value == null || value is System.DBNull ? null : value.ToString();
		}
	}
}
