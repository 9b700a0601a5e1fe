using System;
using Oracle.DataAccess.Types;

namespace Fennorix.DataLayer.Oracle
{
    /// <summary>
    /// Fills the large objects the Oracle adapters bind.
    /// </summary>
    public static class OracleHelperParameterCache
    {
        /// <summary>
        /// The text written into the character large object; null text gives a database null.
        /// </summary>
        public static object ToOracleClob(string value, OracleClob clob)
        {
            if (value == null)
                return DBNull.Value;
            clob.Append(value.ToCharArray(), 0, value.Length);
            return clob;
        }
    }
}
