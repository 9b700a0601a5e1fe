using System;
using System.Data;
using System.Data.Common;
using System.Xml;
using Qframework.Common.Configuration;
using Qframework.Common.Exceptions;

namespace Qframework.Common.DataLayer
{
	/// <summary>
	/// Opens connections and runs commands for the data provider the system configuration names
	/// in its DataAccess section (see DataAccessConfiguration).
	/// </summary>
	public static partial class DataAccessHelper
	{
		/// <summary>
		/// Name of the system configuration section that DataAccessConfiguration reads.
		/// </summary>
		public const string DataAccessSection = "DataAccess";

		/// <summary>
		/// Built on the first read and kept for the life of the process. Later changes to the
		/// section are not seen.
		/// </summary>
		private static DataAccessConfiguration configuration;

		public static DataAccessConfiguration Configuration
		{
			get
			{
				if (configuration == null)
					configuration = new DataAccessConfiguration(SystemConfiguration.Instance.GetSectionSingleNode(DataAccessSection));
				return configuration;
			}
		}

		public static DataProvider ProviderType
		{
			get { return Configuration.DataProviderType; }
		}

		public static IDbConnection GetConnection()
		{
			// The connection comes back unopened. The caller opens and disposes it.
			DbConnection connection = GetFactory().CreateConnection();
			connection.ConnectionString = GetConnectionString();
			return connection;
		}

		private static DbProviderFactory GetFactory()
		{
			// None and Odbc fall to the default branch and throw.
			switch (ProviderType)
			{
				case DataProvider.SqlServer:
					return System.Data.SqlClient.SqlClientFactory.Instance;
				case DataProvider.PostgreSql:
					return Npgsql.NpgsqlFactory.Instance;
				case DataProvider.Oracle:
					// Resolved by invariant name at run time, so the provider must be registered
					// with DbProviderFactories.
					return DbProviderFactories.GetFactory(DataProviderInvariants.Odp);
				default:
					throw new TechnicalException(CommonDataResources.UnsupportedDataProvider);
			}
		}

		private static string GetConnectionString()
		{
			// Only PostgreSql builds its string from the separate fields. Other providers take the
			// configured string as it stands.
			if (ProviderType != DataProvider.PostgreSql)
				return Configuration.GetConnectionString();

			var builder = new Npgsql.NpgsqlConnectionStringBuilder
			{
				Host = Configuration.ServerName,
				Database = Configuration.Database,
				Username = Configuration.UserName,
				Password = Configuration.Password
			};
			// A timeout of zero or less keeps Npgsql's default.
			if (Configuration.ConnectionTimeout > 0)
				builder.Timeout = Configuration.ConnectionTimeout;
			return builder.ConnectionString;
		}

		public static IDbCommand CreateCommand(DataAccessContext context, CommandType commandType, string commandText, params IDataParameter[] parameters)
		{
			IDbCommand command = context.Connection.CreateCommand();
			// The transaction, if any, must belong to context.Connection. A null transaction runs
			// the command outside one.
			command.Transaction = context.Transaction;
			command.CommandType = commandType;
			command.CommandText = commandText;
			// A null array, passed explicitly, adds no parameters.
			if (parameters != null)
				foreach (IDataParameter parameter in parameters)
					command.Parameters.Add(parameter);
			return command;
		}

		/// <summary>
		/// A parameter of the context's provider, named as the command text names it.
		/// </summary>
		public static IDbDataParameter CreateParameter(DataAccessContext context, string name, object value)
		{
			// This command only serves to get a parameter of the provider's own type. The
			// parameter outlives the disposed command.
			using (IDbCommand command = context.Connection.CreateCommand())
			{
				IDbDataParameter parameter = command.CreateParameter();
				parameter.ParameterName = name;
				// Providers expect DBNull.Value for SQL NULL, so a null value is mapped to it.
				parameter.Value = value ?? DBNull.Value;
				return parameter;
			}
		}

		public static int ExecuteNonQuery(string commandText, DataAccessContext context, params IDataParameter[] parameters)
		{
			using (IDbCommand command = CreateCommand(context, CommandType.Text, commandText, parameters))
			{
				return command.ExecuteNonQuery();
			}
		}

		public static IDataReader ExecuteReaderQuery(string commandText, DataAccessContext context, params IDataParameter[] parameters)
		{
			using (IDbCommand command = CreateCommand(context, CommandType.Text, commandText, parameters))
			{
				// The caller owns the returned reader and must dispose it, for example through
				// DisposeResources.
				return command.ExecuteReader();
			}
		}

		public static object ExecuteScalar(string commandText, DataAccessContext context, params IDataParameter[] parameters)
		{
			using (IDbCommand command = CreateCommand(context, CommandType.Text, commandText, parameters))
			{
				object value = command.ExecuteScalar();
				// Both "no row" and a NULL value come back as null.
				return value == DBNull.Value ? null : value;
			}
		}

		/// <summary>
		/// A boolean as a literal of the provider's SQL.
		/// </summary>
		public static string GetString(bool value)
		{
			// GetString(true) gives "true" on PostgreSql and "1" on every other provider.
			if (ProviderType == DataProvider.PostgreSql)
				return value ? "true" : "false";
			return value ? "1" : "0";
		}

		/// <summary>
		/// The select expression that reads an XML column of a table as text, under the column's
		/// own name.
		/// </summary>
		public static string SelectXmlField(string field, string table)
		{
			// Names are concatenated unquoted, so they must be plain identifiers. Example on
			// SqlServer: ("Config", "Steps") gives "CONVERT(nvarchar(max), Steps.Config) AS
			// Config". The default branch covers PostgreSql.
			string column = table + "." + field;
			switch (ProviderType)
			{
				case DataProvider.SqlServer:
					return "CONVERT(nvarchar(max), " + column + ") AS " + field;
				case DataProvider.Oracle:
					return column + ".getClobVal() AS " + field;
				default:
					return "CAST(" + column + " AS text) AS " + field;
			}
		}

		/// <summary>
		/// A stored date-time offset as a UTC DateTime.
		/// </summary>
		public static DateTime ReadDateTimeOffsetAsUTC(object value)
		{
			if (value is DateTimeOffset)
				return ((DateTimeOffset)value).UtcDateTime;
			// Any other value is taken as already UTC. Its kind is relabelled and the time is not
			// shifted.
			return DateTime.SpecifyKind(Convert.ToDateTime(value), DateTimeKind.Utc);
		}

		public static void DisposeResources(IDataReader reader)
		{
			if (reader != null)
				reader.Dispose();
		}

		public static void DisposeResources(IDbConnection connection, IDbTransaction transaction)
		{
			// The transaction is disposed before its connection, and either may be null.
			if (transaction != null)
				transaction.Dispose();
			if (connection != null)
				connection.Dispose();
		}
	}
}
