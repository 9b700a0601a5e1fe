using System;
using System.Data;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Oracle
{
    /// <summary>
    /// Runs the Oracle adapters' commands with ODP.NET parameters on the context's connection, and
    /// names the bind variables their statements share.
    /// </summary>
    public static class OraHelper
    {
        public const string ORA_ID_PARAM = ":id";
        public const string ORA_TENANT_PARAM = ":tenantId";
        public const string ORA_NAME_PARAM = ":name";
        public const string ORA_DESCRIPTION_PARAM = ":description";
        public const string ORA_DATA_TYPE_PARAM = ":dataType";
        public const string ORA_CONTROL_TYPE_PARAM = ":controlType";
        public const string ORA_SOURCE_TYPE_PARAM = ":sourceType";
        public const string ORA_DATA_SOURCE_CONFIGURATION_XML_PARAM = ":dataSourceXml";
        public const string ORA_CONFIGURATION_XML_PARAM = ":configurationXml";
        public const string ORA_CONSTRAINTS_XML_PARAM = ":constraintsXml";
        public const string ORA_REQUIRES_DATA_DESCR_PARAM = ":requiresDataDescr";
        public const string ORA_CONTAINER_ID_PARAM = ":containerId";
        public const string ORA_FORM_TYPE_PARAM = ":formType";
        public const string ORA_URI_CONFIGURATION_XML_PARAM = ":uriConfigurationXml";
        public const string TENANT_PARAM = ORA_TENANT_PARAM;
        public const string ID_PARAM = ORA_ID_PARAM;

        public static OracleConnection ExtractConnection(DataAccessContext context)
        {
            return (OracleConnection)context.Connection;
        }

        public static OracleClob GetClob(DataAccessContext context)
        {
            return new OracleClob(ExtractConnection(context));
        }

        public static OracleBlob GetBlob(DataAccessContext context)
        {
            return new OracleBlob(ExtractConnection(context));
        }

        public static int ExecuteNonQuery(DataAccessContext context, CommandType commandType, string commandText, params OracleParameter[] parameters)
        {
            using (IDbCommand command = DataAccessHelper.CreateCommand(context, commandType, commandText, parameters))
            {
                return command.ExecuteNonQuery();
            }
        }

        public static object ExecuteScalar(DataAccessContext context, CommandType commandType, string commandText, params OracleParameter[] parameters)
        {
            using (IDbCommand command = DataAccessHelper.CreateCommand(context, commandType, commandText, parameters))
            {
                return command.ExecuteScalar();
            }
        }

        public static OracleDataReader ExecuteReader(DataAccessContext context, CommandType commandType, string commandText, params OracleParameter[] parameters)
        {
            using (IDbCommand command = DataAccessHelper.CreateCommand(context, commandType, commandText, parameters))
            {
                return (OracleDataReader)command.ExecuteReader();
            }
        }

        /// <summary>
        /// Frees the large objects the parameters hold.
        /// </summary>
        public static void DisposeOraParams(OracleParameter[] parameters)
        {
            if (parameters != null)
                foreach (OracleParameter parameter in parameters)
                    parameter?.Dispose();
        }

        /// <summary>
        /// The XML as a character large object bound to the name; null when there is none.
        /// </summary>
        public static OracleParameter NvlXml(string name, string xml, DataAccessContext context)
        {
            return new OracleParameter(name.TrimStart(':'), OracleDbType.Clob, string.IsNullOrEmpty(xml) ? (object)DBNull.Value : OracleHelperParameterCache.ToOracleClob(xml, GetClob(context)), ParameterDirection.Input);
        }

        /// <summary>
        /// The statement's expression of the XML bound by NvlXml: an XMLType of the bind variable, or
        /// NULL when there is no XML.
        /// </summary>
        public static string NvlXmlParam(string name, string xml)
        {
            return string.IsNullOrEmpty(xml) ? "NULL" : "XMLType(:" + name.TrimStart(':') + ")";
        }

        /// <summary>
        /// A date as the adapters store it: in UTC.
        /// </summary>
        public static DateTime DateForParameter(DateTime value)
        {
            return value.ToUniversalTime();
        }
    }
}
