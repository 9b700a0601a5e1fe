/*
 * Describes one argument of a database integration call: name, CLR type, DbType, size, direction
 * and bound IntegrationParameter, and turns them into generated C# text. GenerateCode emits an
 * anonymous-object initializer with Direction, Name, DbType, an optional Size and Value, and
 * returns an empty string when no named parameter is bound. Stored-procedure calls use the raw
 * name, while other calls wrap the name in the provider's marker through the owning
 * DatabaseComponent. Name and Size generation cast the call's ComponentClass.Component to
 * DatabaseComponent.
 */
using Fennorix.ComponentIntegration.DatabaseIntegration.Properties;
using Fennorix.ComponentIntegration.Interfaces;
using System;
using System.Data;
using System.Text;
using Fennorix.ComponentIntegration.DatabaseIntegration.DatabaseIntegrationCalls;

namespace Fennorix.ComponentIntegration.DatabaseIntegration
{
	public class DatabaseIntegrationArgument : IIntegrationArgument
	{
		private string name;
		private Type dataType;
		private IntegrationParameter parameter;
		private ParameterDirection? parameterDirection;
		private DatabaseIntegrationCall databaseIntegrationCall;
		private DbType dbType;
		private int size;
		private string displayName;
		private bool isReturn;
		private ObjectTree dynamicDataType;

		/// <summary>
		/// Every instance starts as an input argument of type string that is not a return value,
		/// because the public constructor chains here.
		/// </summary>
		private DatabaseIntegrationArgument()
		{
			name = string.Empty;
			parameterDirection = ParameterDirection.Input;
			dataType = typeof(string);
			parameter = null;
			databaseIntegrationCall = null;
			IsReturn = false;
		}

		public DatabaseIntegrationArgument(DatabaseIntegrationCall integrationCall) : this()
		{
			databaseIntegrationCall = integrationCall;
		}

		public DbType DBType
		{
			get { return dbType; }
			set { dbType = value; }
		}

		public int Size
		{
			get { return size; }
			set { size = value; }
		}

		public string DisplayName
		{
			get { return displayName; }
			set { displayName = value; }
		}

		public ParameterDirection? ArgumentDirection
		{
			get { return parameterDirection; }
			set { parameterDirection = value; }
		}

		/// <summary>
		/// Always reports false, and the setter discards its value.
		/// </summary>
		public bool ByReference
		{
			get { return false; }
			set { ; }
		}

		public Type DataType
		{
			get { return dataType; }
			set { dataType = value; }
		}

		public string GenerateCode()
		{
			var sb = new StringBuilder();

			if (Parameter != null && Parameter.Name != null)
			{
				sb.Append("new {");
				// A null direction and ReturnValue both fall to the default branch and are emitted
				// as InputOutput.
				switch (parameterDirection)
				{
					case ParameterDirection.Input:
						sb.Append("Direction = ParameterDirection.Input");
						break;
					case ParameterDirection.Output:
						sb.Append("Direction = ParameterDirection.Output");
						break;
					default:
						sb.Append("Direction = ParameterDirection.InputOutput");
						break;
				}

				sb.Append(string.Format(", Name = \"{0}\"", databaseIntegrationCall is StoredProcedureCall ? name : DBParameterName));
				sb.Append(string.Format(", DbType = DbType.{0}", DBType));
				// String output and input-output arguments get an explicit Size: 2147483646 for
				// SQL CE and Oracle, int.MaxValue otherwise; AppendLine also puts a line break
				// into the generated text.
				if (DataType.FullName == typeof(string).FullName && (parameterDirection == ParameterDirection.InputOutput || parameterDirection == ParameterDirection.Output))
				{
					if (((DatabaseComponent)databaseIntegrationCall.ComponentClass.Component).Provider == DatabaseIntegrationGenerator.Provider_SQLCE || ((DatabaseComponent)databaseIntegrationCall.ComponentClass.Component).Provider == DatabaseIntegrationGenerator.Provider_Oracle)
					{
						sb.AppendLine(", Size = 2147483646");
					}
					else
					{
						sb.AppendLine(", Size = int.MaxValue");
					}
				}

				// Only format argument {1}, SanitizedParameterName, appears in the output; the
				// doubled brace in the non-query format writes a literal closing brace, which the
				// QueryCall branch does not write.
				if (databaseIntegrationCall is QueryCall)
				{
					sb.Append(string.Format(", Value = {1}", DataType.Name, SanitizedParameterName));
				}
				else
				{
					sb.Append(string.Format(", Value = {1}}}", DataType.Name, SanitizedParameterName));
				}
				sb.Append(")");
			}

			return sb.ToString();
		}

		public IIntegrationCall IntegrationCall => databaseIntegrationCall;

		public bool IsReturn
		{
			get { return isReturn; }
			set { isReturn = value; }
		}

		public string Name
		{
			get { return name; }
			set { name = value; }
		}

		public string CodeFriendlyName
		{
			get
			{
				// A name containing a hyphen is wrapped in at signs, so "order-id" becomes
				// "@order-id@".
				if (name.Contains("-"))
					return "@" + name + "@";
				else
					return name;
			}
		}

		public IntegrationParameter Parameter
		{
			get { return parameter; }
			set { parameter = value; }
		}

		/// <summary>
		/// Hyphens become underscores before the provider marker is applied, so "order-id" is
		/// passed on as "order_id".
		/// </summary>
		public string DBParameterName => ((DatabaseComponent)databaseIntegrationCall.ComponentClass.Component).AppendMarkerToParameter(Name.Replace("-", "_"));

		/// <summary>
		/// Requires Parameter to be set; for example, "my-param" becomes "my_param".
		/// </summary>
		public string SanitizedParameterName => Parameter.Name.Replace("-", "_").Replace("@-", "@");

		public ObjectTree DynamicDataType
		{
			get { return dynamicDataType; }
			set { dynamicDataType = value; }
		}
	}
}
