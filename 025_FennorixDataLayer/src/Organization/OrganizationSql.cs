using System;
using System.Collections.Generic;
using System.Data;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Organization
{
    /// <summary>
    /// Runs the organization area's parameterized SQL: parameters are given as name, value pairs.
    /// </summary>
    internal static class OrganizationSql
    {
        /// <summary>
        /// Names and values alternate: ("tenant", t, "id", i) gives two parameters. A trailing name
        /// without a value is dropped by the integer division.
        /// </summary>
        public static IDataParameter[] Parameters(DataAccessContext context, params object[] namesAndValues)
        {
            var parameters = new IDataParameter[namesAndValues.Length / 2];
            for (int i = 0; i < parameters.Length; i++)
                parameters[i] = DataAccessHelper.CreateParameter(context, (string)namesAndValues[2 * i], namesAndValues[2 * i + 1]);
            return parameters;
        }

        public static int Execute(string sql, DataAccessContext context, params object[] namesAndValues)
        {
            return DataAccessHelper.ExecuteNonQuery(sql, context, Parameters(context, namesAndValues));
        }

        public static object Scalar(string sql, DataAccessContext context, params object[] namesAndValues)
        {
            return DataAccessHelper.ExecuteScalar(sql, context, Parameters(context, namesAndValues));
        }

        public static List<T> Read<T>(string sql, Func<IDataReader, T> read, DataAccessContext context, params object[] namesAndValues)
        {
            var items = new List<T>();
            // The reader is disposed even when the read function throws.
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, Parameters(context, namesAndValues)))
            {
                while (reader.Read())
                    items.Add(read(reader));
            }
            return items;
        }

        public static string String(IDataReader reader, int i)
        {
            return reader.IsDBNull(i) ? null : reader.GetString(i);
        }

        public static Guid Guid(IDataReader reader, int i)
        {
            // NULL becomes Guid.Empty, so callers cannot tell it from a stored empty Guid.
            return reader.IsDBNull(i) ? System.Guid.Empty : reader.GetGuid(i);
        }
    }
}
