namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// An XML document as a national string literal of the statement's text, its quotes doubled; NULL when there is none.
		/// </summary>
		public static string StringXml(string xml)
		{
			return xml == null ? "NULL" : "N" + SqlString(StringClean(xml));
		}

		/// <summary>
		/// The text between quotes, as a string literal; the caller has made it safe (StringClean, a Guid, a number).
		/// </summary>
		public static string SqlString(string value)
		{
			return "'" + value + "'";
		}

		/// <summary>
		/// A table or column name quoted as the provider quotes a name that may be a reserved word.
		/// </summary>
		public static string StringReservedWord(string name)
		{
			return ProviderType == DataProvider.SqlServer ? "[" + name + "]" : "\"" + name + "\"";
		}
	}
}
