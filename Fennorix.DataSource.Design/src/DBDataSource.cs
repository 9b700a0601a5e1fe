using System.Data;
using System.Data.Common;

namespace Fennorix.DataSource.Design
{
	/// <summary>
	/// Runs design-time queries (schema listings, previews) against a database, through the
	/// ADO.NET provider registered under the given invariant name.
	/// </summary>
	public static class DBDataSource
	{
		/// <summary>
		/// Opens the connection, moves to the database when one is named and differs from the
		/// connection's own, and fills a data set with the query's result sets.
		/// </summary>
		public static DataSet ExecuteQuery(string provider, string connectionString, string database, string query)
		{
			DbProviderFactory factory = DbProviderFactories.GetFactory(provider);
			using (DbConnection connection = factory.CreateConnection())
			{
				connection.ConnectionString = connectionString;
				connection.Open();
				if (!string.IsNullOrEmpty(database) && connection.Database != database)
				{
					connection.ChangeDatabase(database);
				}

				using (DbCommand command = connection.CreateCommand())
				{
					command.CommandText = query;
					DbDataAdapter adapter = factory.CreateDataAdapter();
					adapter.SelectCommand = command;
					var result = new DataSet();
					adapter.Fill(result);
					return result;
				}
			}
		}

		/// <summary>
		/// The server a connection string points at, from its "Data Source", "Server", "Host" or
		/// "Address" key; empty when it names none.
		/// </summary>
		public static string GetServerName(string provider, string connectionString)
		{
			var builder = new DbConnectionStringBuilder { ConnectionString = connectionString ?? string.Empty };
			foreach (string key in new[] { "Data Source", "Server", "Host", "Address", "Addr", "Network Address" })
			{
				object value;
				if (builder.TryGetValue(key, out value) && value != null)
				{
					return value.ToString();
				}
			}
			return string.Empty;
		}
	}
}
