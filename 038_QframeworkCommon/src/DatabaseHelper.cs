using System;
using System.Data;
using System.Data.OleDb;
using System.Globalization;

namespace Qframework.Common
{
	/// <summary>
	/// Maps database type names to DbType and .NET types, and gives each provider's parameter
	/// marker, for code that works across the supported ADO.NET providers.
	/// </summary>
	public static class DatabaseHelper
	{
		/// <summary>
		/// The format that turns a parameter name into its marker in SQL text: "@{0}" for SQL Server
		/// and most providers, ":{0}" for Oracle, and the positional "?" for OleDb and Odbc.
		/// </summary>
		public static string GetParameterMarkerFormat(string provider)
		{
			// OleDb and Odbc markers carry no name, so parameters bind by position and must be
			// added in the order they appear in the text.
			switch (provider)
			{
				case DataProviderInvariants.Oracle:
				case DataProviderInvariants.Odp:
					return ":{0}";
				case DataProviderInvariants.OleDB:
				case DataProviderInvariants.Odcb:
					return "?";
				default:
					return "@{0}";
			}
		}

		/// <summary>
		/// Maps a type name as the provider's schema reports it (SQL Server, Oracle, PostgreSQL names;
		/// OleDb gives the numeric OleDbType) to a DbType. Unknown names give DbType.Object.
		/// </summary>
		public static DbType DatabaseTypeToDBType(string databaseType, string provider)
		{
			// A null name becomes empty and falls through to DbType.Object. Size and precision are
			// cut off, so "varchar(50)" becomes "varchar" and "NUMBER(10, 2)" becomes "number".
			string name = (databaseType ?? string.Empty).Trim().ToLowerInvariant();
			int parenthesis = name.IndexOf('(');
			if (parenthesis >= 0)
			{
				name = name.Substring(0, parenthesis).Trim();
			}

			int oleDbType;
			// OleDb and Odbc schemas report the type as a number, which is read as an OleDbType
			// value. For example, "3" is OleDbType.Integer.
			if ((provider == DataProviderInvariants.OleDB || provider == DataProviderInvariants.Odcb) && int.TryParse(name, NumberStyles.Integer, CultureInfo.InvariantCulture, out oleDbType))
			{
				return OleDbTypeToDBType((OleDbType)oleDbType);
			}

			switch (name)
			{
				case "varchar":
				case "text":
				case "varchar2":
				case "clob":
				case "long":
					// Only SQL Server and the Oracle providers get AnsiString. Any other provider
					// maps these names to String.
					return provider == DataProviderInvariants.SqlServer || provider == DataProviderInvariants.Oracle || provider == DataProviderInvariants.Odp ? DbType.AnsiString : DbType.String;
				case "char":
					// Fixed-length text is ANSI only on SQL Server.
					return provider == DataProviderInvariants.SqlServer ? DbType.AnsiStringFixedLength : DbType.StringFixedLength;
				case "nvarchar":
				case "ntext":
				case "nvarchar2":
				case "nclob":
				case "character varying":
				case "xml":
				case "sysname":
				case "citext":
					return DbType.String;
				case "nchar":
				case "character":
				case "bpchar":
					return DbType.StringFixedLength;
				case "bit":
				case "boolean":
				case "bool":
					return DbType.Boolean;
				case "tinyint":
					return DbType.Byte;
				case "smallint":
				case "int2":
					return DbType.Int16;
				case "int":
				case "integer":
				case "int4":
				case "serial":
					return DbType.Int32;
				case "bigint":
				case "int8":
				case "bigserial":
					return DbType.Int64;
				case "real":
				case "float4":
				case "binary_float":
					return DbType.Single;
				// SQL Server's float is double precision, so it maps to Double, not Single.
				case "float":
				case "float8":
				case "double precision":
				case "binary_double":
					return DbType.Double;
				case "decimal":
				case "numeric":
				// Oracle's number also holds integers, and every number maps to Decimal whatever
				// its scale.
				case "number":
				case "money":
				case "smallmoney":
					return DbType.Decimal;
				case "date":
					// An Oracle date also holds the time of day, so for Oracle it maps to
					// DateTime.
					return provider == DataProviderInvariants.Oracle || provider == DataProviderInvariants.Odp ? DbType.DateTime : DbType.Date;
				case "time":
				case "time without time zone":
					return DbType.Time;
				case "datetime":
				case "smalldatetime":
				case "timestamp":
				case "timestamp without time zone":
					return DbType.DateTime;
				case "datetime2":
					return DbType.DateTime2;
				case "datetimeoffset":
				case "timestamp with time zone":
				case "timestamptz":
					return DbType.DateTimeOffset;
				case "uniqueidentifier":
				case "uuid":
					return DbType.Guid;
				case "binary":
				case "varbinary":
				case "image":
				case "blob":
				case "raw":
				case "long raw":
				case "bytea":
				case "rowversion":
					return DbType.Binary;
				default:
					// Any name without a mapping becomes Object, which DBTypeToDotNetType turns
					// into System.Object.
					return DbType.Object;
			}
		}

		/// <summary>
		/// The full name of the .NET type that holds values of a DbType, for Type.GetType.
		/// </summary>
		public static string DBTypeToDotNetType(DbType dbType)
		{
			// Gives names such as "System.Int32" and "System.Byte[]". Date and DateTime2 both map
			// to DateTime, and Time is carried as TimeSpan.
			switch (dbType)
			{
				case DbType.AnsiString:
				case DbType.AnsiStringFixedLength:
				case DbType.String:
				case DbType.StringFixedLength:
				case DbType.Xml:
					return typeof(string).FullName;
				case DbType.Binary:
					return typeof(byte[]).FullName;
				case DbType.Boolean:
					return typeof(bool).FullName;
				case DbType.Byte:
					return typeof(byte).FullName;
				case DbType.SByte:
					return typeof(sbyte).FullName;
				case DbType.Currency:
				case DbType.Decimal:
				case DbType.VarNumeric:
					return typeof(decimal).FullName;
				case DbType.Date:
				case DbType.DateTime:
				case DbType.DateTime2:
					return typeof(DateTime).FullName;
				case DbType.DateTimeOffset:
					return typeof(DateTimeOffset).FullName;
				case DbType.Time:
					return typeof(TimeSpan).FullName;
				case DbType.Double:
					return typeof(double).FullName;
				case DbType.Single:
					return typeof(float).FullName;
				case DbType.Guid:
					return typeof(Guid).FullName;
				case DbType.Int16:
					return typeof(short).FullName;
				case DbType.Int32:
					return typeof(int).FullName;
				case DbType.Int64:
					return typeof(long).FullName;
				case DbType.UInt16:
					return typeof(ushort).FullName;
				case DbType.UInt32:
					return typeof(uint).FullName;
				case DbType.UInt64:
					return typeof(ulong).FullName;
				default:
					return typeof(object).FullName;
			}
		}

		/// <summary>
		/// Char and VarChar are ANSI text and the W forms are Unicode. TinyInt is signed and
		/// becomes SByte, while UnsignedTinyInt becomes Byte.
		/// </summary>
		private static DbType OleDbTypeToDBType(OleDbType type)
		{
			switch (type)
			{
				case OleDbType.Char:
				case OleDbType.VarChar:
				case OleDbType.LongVarChar:
					return DbType.AnsiString;
				case OleDbType.WChar:
				case OleDbType.VarWChar:
				case OleDbType.LongVarWChar:
				case OleDbType.BSTR:
					return DbType.String;
				case OleDbType.Boolean:
					return DbType.Boolean;
				case OleDbType.UnsignedTinyInt:
					return DbType.Byte;
				case OleDbType.TinyInt:
					return DbType.SByte;
				case OleDbType.SmallInt:
					return DbType.Int16;
				case OleDbType.Integer:
					return DbType.Int32;
				case OleDbType.BigInt:
					return DbType.Int64;
				case OleDbType.Single:
					return DbType.Single;
				case OleDbType.Double:
					return DbType.Double;
				case OleDbType.Currency:
				case OleDbType.Decimal:
				case OleDbType.Numeric:
				case OleDbType.VarNumeric:
					return DbType.Decimal;
				case OleDbType.Date:
				case OleDbType.DBDate:
				case OleDbType.DBTimeStamp:
				case OleDbType.Filetime:
					return DbType.DateTime;
				case OleDbType.DBTime:
					return DbType.Time;
				case OleDbType.Guid:
					return DbType.Guid;
				case OleDbType.Binary:
				case OleDbType.VarBinary:
				case OleDbType.LongVarBinary:
					return DbType.Binary;
				default:
					return DbType.Object;
			}
		}
	}
}
