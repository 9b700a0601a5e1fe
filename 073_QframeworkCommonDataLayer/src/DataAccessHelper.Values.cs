using System;

namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// A Guid as a quoted literal of the provider's SQL.
		/// </summary>
		public static string GetString(Guid value)
		{
			return "'" + value + "'";
		}

		/// <summary>
		/// A value as it stands in an XML attribute of a stored document: its markup characters
		/// escaped.
		/// </summary>
		public static string GetXPathForAttributeValue(string value)
		{
			return System.Security.SecurityElement.Escape(value);
		}
	}
}
