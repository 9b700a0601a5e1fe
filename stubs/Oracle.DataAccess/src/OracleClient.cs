// Stand-in for ODP.NET (Oracle.DataAccess, the unmanaged Oracle provider), which no registry serves and
// whose Oracle server cannot be had here: the parameters, types and exception the Oracle data adapters
// use, and a connection that refuses to open. It reaches no database and makes up no data.
using System;
using System.Data;
using System.Data.Common;

namespace Oracle.DataAccess.Client
{
    public enum OracleDbType
    {
        Blob,
        Byte,
        Char,
        Clob,
        Date,
        Decimal,
        RefCursor,
        Varchar2
    }

    public sealed class OracleParameter : DbParameter, IDisposable
    {
        public OracleParameter(string parameterName, OracleDbType type)
        {
            ParameterName = parameterName;
            OracleDbType = type;
        }

        public OracleParameter(string parameterName, OracleDbType type, ParameterDirection direction) : this(parameterName, type)
        {
            Direction = direction;
        }

        public OracleParameter(string parameterName, OracleDbType type, int size) : this(parameterName, type)
        {
            Size = size;
        }

        public OracleParameter(string parameterName, OracleDbType type, object obj, ParameterDirection direction) : this(parameterName, type, direction)
        {
            Value = obj;
        }

        public OracleParameter(string parameterName, OracleDbType type, int size, object obj, ParameterDirection direction) : this(parameterName, type, obj, direction)
        {
            Size = size;
        }

        public OracleDbType OracleDbType { get; set; }

        public override DbType DbType { get; set; }

        public override ParameterDirection Direction { get; set; } = ParameterDirection.Input;

        public override bool IsNullable { get; set; }

        public override string ParameterName { get; set; }

        public override int Size { get; set; }

        public override string SourceColumn { get; set; }

        public override bool SourceColumnNullMapping { get; set; }

        public override object Value { get; set; }

        public override void ResetDbType()
        {
            DbType = DbType.Object;
        }

        public void Dispose()
        {
            (Value as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// A connection to an Oracle server, which cannot be had here: it refuses to open.
    /// </summary>
    public sealed class OracleConnection : DbConnection
    {
        public override string ConnectionString { get; set; }

        public override string Database => string.Empty;

        public override string DataSource => string.Empty;

        public override string ServerVersion => string.Empty;

        public override ConnectionState State => ConnectionState.Closed;

        public override void Open()
        {
            throw new NotSupportedException("No Oracle server can be reached: ODP.NET (Oracle.DataAccess) is not in this installation. Use the PostgreSQL data provider.");
        }

        public override void Close()
        {
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException();
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("The connection is not open.");
        }

        protected override DbCommand CreateDbCommand()
        {
            throw new InvalidOperationException("The connection is not open.");
        }
    }

    /// <summary>
    /// A reader of an Oracle command's rows; only an open connection gives one.
    /// </summary>
    public abstract class OracleDataReader : DbDataReader
    {
    }

    public sealed class OracleException : DbException
    {
        public OracleException(int number, string message) : base(message)
        {
            Number = number;
        }

        public int Number { get; }
    }
}

namespace Oracle.DataAccess.Types
{
    using Oracle.DataAccess.Client;

    /// <summary>
    /// A temporary character large object of a connection, written before it is bound.
    /// </summary>
    public sealed class OracleClob : IDisposable
    {
        private readonly System.Text.StringBuilder text = new System.Text.StringBuilder();

        public OracleClob(OracleConnection connection)
        {
            Connection = connection;
        }

        public OracleConnection Connection { get; }

        public string Value => text.ToString();

        public void Append(char[] buffer, int offset, int count)
        {
            text.Append(buffer, offset, count);
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// A temporary binary large object of a connection, written before it is bound.
    /// </summary>
    public sealed class OracleBlob : IDisposable
    {
        private readonly System.IO.MemoryStream bytes = new System.IO.MemoryStream();

        public OracleBlob(OracleConnection connection)
        {
            Connection = connection;
        }

        public OracleConnection Connection { get; }

        public byte[] Value => bytes.ToArray();

        public void Write(byte[] buffer, int offset, int count)
        {
            bytes.Write(buffer, offset, count);
        }

        public void Dispose()
        {
            bytes.Dispose();
        }
    }
}
