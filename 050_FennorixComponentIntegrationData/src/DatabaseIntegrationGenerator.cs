using Qframework.Common;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	/// <summary>
	/// The ADO.NET provider invariant names the database code generator treats apart.
	/// </summary>
	public static class DatabaseIntegrationGenerator
	{
		public const string Provider_SQLServer = DataProviderInvariants.SqlServer;
		public const string Provider_SQLCE = "System.Data.SqlServerCe.4.0";
		public const string Provider_Oracle = DataProviderInvariants.Oracle;
	}
}
