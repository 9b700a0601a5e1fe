namespace Qframework.Common.DataLayer
{
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// A boolean that may be unset as a literal of the provider's SQL: NULL when unset.
		/// </summary>
		public static string GetString(bool? value)
		{
			return value.HasValue ? GetString(value.Value) : "NULL";
		}
	}
}
