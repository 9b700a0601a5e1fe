/*
 * Represents one database connection as an integration component: it holds provider, connection
 * string, database and server, builds its integration classes when constructed, and loads schema
 * metadata on demand through ExecuteQuery. Each constructor resolves the connection details in its
 * own way and then calls InitializeClasses. The schema properties query INFORMATION_SCHEMA only on
 * first read and cache the DataSet. When a TemplateParameterMessage is held, ExecuteQuery reads
 * the connection details from it again on every call. ExecuteQuery goes through ExecuteQueryFunc
 * when one is assigned, otherwise through DBDataSource. UsingCode and InitializationCode return C#
 * source text that declares a DatabaseHelper named after CodeFriendlyComponentName.
 */
using Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationClasses;
using Fennorix.ComponentIntegration.Interfaces;
using Fennorix.DataSource.Design;
using System;
using System.Collections.Generic;
using System.Data;
using Qframework.Common;
using Fennorix.BusinessLayer.Messages.Templates;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	public partial class DatabaseComponent : IIntegrationComponent
	{
		private string format;
		private List<IIntegrationClass> classes;
		private DataSet tables;
		private DataSet columns;
		private DataSet storedProcedures;
		private DataSet storedProcParams;
		private string provider;
		private string locationString;
		private string database;
		private string server;
		private TemplateParameterMessage parameter;
		/// <summary>
		/// When set, this delegate replaces DBDataSource in every ExecuteQuery call and receives an
		/// array ordered provider, connection string, database, query.
		/// </summary>
		private Func<string[], DataSet> executeFunc;

		public DatabaseComponent(string provider, string server, string database, string connectionString)
		{
			this.provider = provider;
			this.locationString = connectionString;
			this.database = database;
			this.server = server;
			columns = null;
			tables = null;
			storedProcedures = null;
			format = null;
			classes = new List<IIntegrationClass>();
			InitializeClasses();
		}

		public DatabaseComponent(TemplateParameterMessage parameter)
		{
			this.parameter = parameter;
			// Provider and database come back as out values of the connection-string lookup, and
			// the server name is then derived from provider plus connection string.
			locationString = parameter.GetConnectionString(out provider, out database);
			server = DBDataSource.GetServerName(provider, locationString);
			columns = null;
			tables = null;
			storedProcedures = null;
			format = null;
			classes = new List<IIntegrationClass>();
			InitializeClasses();
		}

		public DatabaseComponent(TemplateParameterMessage parameter, Dictionary<string, string> parameterConfig)
		{
			if (parameter != null)
			{
				this.parameter = parameter;
				locationString = parameter.GetConnectionString(out provider, out database);
			}
			else
			{
				// Used only when no parameter is given, so the dictionary must hold the keys
				// "provider", "connectionString" and "database"; a missing key makes the indexer
				// throw KeyNotFoundException.
				provider = parameterConfig["provider"];
				locationString = parameterConfig["connectionString"];
				database = parameterConfig["database"];
			}
			server = DBDataSource.GetServerName(provider, locationString);
			columns = null;
			tables = null;
			storedProcedures = null;
			format = null;
			classes = new List<IIntegrationClass>();
			InitializeClasses();
		}

		/// <summary>
		/// Null-coalescing cache: the first read runs the query and stores the result, and later
		/// reads return the stored DataSet; a null result is queried again on the next read.
		/// </summary>
		public DataSet Tables => tables ?? (tables = ExecuteQuery("SELECT TABLE_NAME FROM INFORMATION_SCHEMA.TABLES WHERE TABLE_TYPE = 'BASE TABLE'"));

		public DataSet Columns => columns ?? (columns = ExecuteQuery("SELECT TABLE_NAME, COLUMN_NAME FROM INFORMATION_SCHEMA.COLUMNS ORDER BY TABLE_NAME, COLUMN_NAME ASC"));

		public DataSet Procedures => storedProcedures ?? (storedProcedures = ExecuteQuery("SELECT ROUTINE_NAME FROM INFORMATION_SCHEMA.ROUTINES WHERE ROUTINE_TYPE = 'PROCEDURE'"));

		public DataSet ProcedureParameters => storedProcParams ?? (storedProcParams = ExecuteQuery("SELECT SPECIFIC_NAME, PARAMETER_NAME, DATA_TYPE, CHARACTER_MAXIMUM_LENGTH, PARAMETER_MODE, ORDINAL_POSITION, IS_RESULT FROM INFORMATION_SCHEMA.PARAMETERS WHERE SPECIFIC_CATALOG LIKE '{0}' ORDER BY SPECIFIC_NAME ASC, ORDINAL_POSITION ASC"));

		public string Provider
		{
			get { return provider; }
			set { provider = value; }
		}

		public string LocationString
		{
			get { return locationString; }
			set { locationString = value; }
		}

		public string Database
		{
			get { return database; }
			set { database = value; }
		}

		public string Server
		{
			get { return server; }
			set { server = value; }
		}

		/// <summary>
		/// For example, server "SRV" and database "Sales" give "SRV@Sales"; a null or empty
		/// database gives just "SRV".
		/// </summary>
		public string ComponentName => server + (string.IsNullOrEmpty(database) ? string.Empty : "@" + database);

		/// <summary>
		/// Reduces ComponentName to an identifier-like form. For example, "my-srv.local@Sales"
		/// becomes "mysrvATlocalATSales", because "@" and "." both become "AT" and "-" is dropped.
		/// </summary>
		public string CodeFriendlyComponentName => ComponentName.Replace("_", string.Empty).Replace("@", "AT").Replace("-", string.Empty).Replace(".", "AT").Replace("\\", string.Empty);

		public string InstanceString => null;

		public List<IIntegrationClass> Classes => classes;

		public Func<string[], DataSet> ExecuteQueryFunc
		{
			get { return executeFunc; }
			set { executeFunc = value; }
		}

		public List<string> UsingCode()
		{
			return new List<string> { "using Fennorix.Core.Utilities;" };
		}

		public string InitializationCode()
		{
			if (parameter != null)
			{
				// With a parameter, the emitted code fetches the message from a context variable
				// of the same name and hands it to DatabaseHelper, so the connection is resolved
				// when the generated code runs.
				return string.Format("TemplateParameterMessage {0} = context.GetVariable<TemplateParameterMessage>(\"{0}\");\n\t\t\tDatabaseHelper {1} = new DatabaseHelper({0});", parameter.Name, CodeFriendlyComponentName);
			}
			string additionalParameters;
			// Only SQL Server with a database name gets a Database initializer; backslashes and
			// quotes are escaped so the value stays a valid C# string literal.
			if (provider == DatabaseIntegrationGenerator.Provider_SQLServer && !string.IsNullOrEmpty(database))
			{
				additionalParameters = ", Database = \"" + database.Replace("\\", "\\\\").Replace("\"", "\\\"") + "\"";
			}
			else
			{
				additionalParameters = string.Empty;
			}
			return string.Format("DatabaseHelper {3} = new DatabaseHelper(\"{0}\", \"{1}\"{2});", provider, locationString.Replace("\\", "\\\\"), additionalParameters, CodeFriendlyComponentName);
		}

		public string EndingCode() => string.Empty;

		public string AppendMarkerToParameter(string parameterName)
		{
			// The marker format is fetched from DatabaseHelper for the current provider on first
			// use and reused afterwards; parameterName fills its {0} slot.
			if (string.IsNullOrEmpty(format))
				format = DatabaseHelper.GetParameterMarkerFormat(Provider);
			return string.Format(format, parameterName);
		}

		private void InitializeClasses()
		{
			// The stored-procedure class is added only for SQL Server, SQL CE and Oracle, ahead of
			// the queries and upserts classes, which every provider gets.
			if (provider == DatabaseIntegrationGenerator.Provider_SQLServer || provider == DatabaseIntegrationGenerator.Provider_SQLCE || provider == DatabaseIntegrationGenerator.Provider_Oracle)
			{
				classes.Add(new StoredProceduresClass(this));
			}
			classes.Add(new QueriesClass(this));
			classes.Add(new UpsertsClass(this));
		}

		public DataSet ExecuteQuery(string query)
		{
			string provider, locationString, database;

			// When a parameter is held, the Provider, LocationString and Database setters have no
			// effect on the queries run here.
			if (parameter != null)
			{
				locationString = parameter.GetConnectionString(out provider, out database);
			}
			else
			{
				provider = this.provider;
				locationString = this.locationString;
				database = this.database;
			}

			if (ExecuteQueryFunc != null)
			{
				return ExecuteQueryFunc(new string[] { provider, locationString, database, query });
			}

			return DBDataSource.ExecuteQuery(provider, locationString, database, query);
		}
	}
}
