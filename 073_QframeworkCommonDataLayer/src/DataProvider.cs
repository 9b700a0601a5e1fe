namespace Qframework.Common.DataLayer
{
	/// <summary>
	/// None is the default (0). GetFactory supports only SqlServer, Oracle and PostgreSql.
	/// </summary>
	public enum DataProvider
	{
		None,
		SqlServer,
		Oracle,
		Odbc,
		PostgreSql
	}
}
