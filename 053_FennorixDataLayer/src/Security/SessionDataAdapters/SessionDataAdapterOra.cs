/*
 * Stores and reads user sessions through Oracle stored procedures and plain SQL queries.
 * CreateNewSession serializes the security descriptor dictionary into a BLOB, passes it to
 * SP_SESS_CREATE together with the user, tenant, culture and host details, and builds the returned
 * SessionInfo locally. FillImplementation reads one session back through SP_SESS_GETSESSIONINFO
 * and deserializes that BLOB with the matching SerializationUtility call. Both methods wrap any
 * failure in a TechnicalException and dispose their Oracle parameters in finally blocks.
 * GetRecentSessions lists the latest tenant sessions that have no logout event, and GetDBSchema
 * reads the highest schema version.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Threading;
using Oracle.DataAccess.Client;
using Oracle.DataAccess.Types;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.DataLayer.Oracle;
using Fennorix.DataLayer.Properties;

namespace Fennorix.DataLayer.Security.SessionDataAdapters
{
	public class SessionDataAdapterOra : SessionDataAdapter
	{
        protected override void FillImplementation(SessionInfo persistibleObject, DataAccessContext context)
        {
            // Position of the security descriptor column in the cursor returned by the procedure.
            // The column is read by position, so any change to that cursor's column order must be
            // mirrored here.
            const int byte2HexadecimalIndex = 6;

            IDataReader reader = null;
            OracleParameter[] parameters = null;
            try
            {
                string sp = "SP_SESS_GETSESSIONINFO";
                // The ref cursor is declared as the return value, followed by the session id and
                // tenant id passed as text.
                parameters = new OracleParameter[]{
                                        new OracleParameter("oRetVal", OracleDbType.RefCursor, ParameterDirection.ReturnValue)
                                        , new OracleParameter("sV_SESSIONID", OracleDbType.Char, Convert.ToString(persistibleObject.Id), ParameterDirection.Input)
                                        , new OracleParameter("sV_TENANTID", OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input)
                                        };

                reader = OraHelper.ExecuteReader(context, CommandType.StoredProcedure, sp, parameters);

                // Only the first row is read. When there is no row, the object keeps its earlier
                // values, TenantId included.
                if (reader.Read())
                {
                    // CURATION holds the lease duration, and TIMESTAMP is read as a UTC creation
                    // time.
                    persistibleObject.LeaseDuration = Convert.ToInt32(reader["CURATION"]);
                    persistibleObject.TimeCreated = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader["TIMESTAMP"]);
                    persistibleObject.UserId = new Guid(Convert.ToString(reader["IDUSR"]));

                    //CultureInfo.GetCultureInfo operation fail without TrimEnd, written only to Ora provider because SQL does not suffer of this problem
                    persistibleObject.UICulture = CultureInfo.GetCultureInfo(Convert.ToString(reader["UICULTURE"]).TrimEnd());
                    persistibleObject.Culture = CultureInfo.GetCultureInfo(Convert.ToString(reader["CULTURE"]).TrimEnd());

                    //if exists refreshes security expressions
                    if (!(reader[byte2HexadecimalIndex] is DBNull) && reader[byte2HexadecimalIndex] != null)
                    {
                            // Calling GetBytes with a null buffer returns the field length, which
                            // sizes the array. The second call then copies the bytes, and the
                            // result is cast back to the dictionary type that CreateNewSession
                            // serialized.
                            byte[] data = new byte[reader.GetBytes(byte2HexadecimalIndex, 0, null, 0, Int32.MaxValue)];
                            reader.GetBytes(byte2HexadecimalIndex, 0, data, 0, data.Length);

                            persistibleObject.SecurityDescriptors = (Dictionary<string, List<string>>)SerializationUtility.BytesToObject(data);
                    }

                    // The IP and MAC columns are optional, and a database null leaves the current
                    // value in place.
                    if (reader["IP_ADDRESS"].Equals(DBNull.Value) == false)
                    {
                        persistibleObject.IPAddress = Convert.ToString(reader["IP_ADDRESS"]);
                    }

                    if (reader["MAC_ADDRESS"].Equals(DBNull.Value) == false)
                    {
                        persistibleObject.MacAddress = Convert.ToString(reader["MAC_ADDRESS"]);
                    }

                    //refresh 
                    persistibleObject.TenantId = TenantId;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a malformed Guid, an unknown culture name or a failed
                // descriptor cast, is rethrown as a TechnicalException. Its message is localized
                // to the current thread culture, and the original error is kept as the inner
                // exception.
                throw new TechnicalException(Resources.ResourceManager.GetString("ExceptionDbUnexpectedError", Thread.CurrentThread.CurrentCulture), ex);
            }
            finally
            {
                // Runs on success and on failure; the reader and the Oracle parameters are
                // released separately.
                DataAccessHelper.DisposeResources(reader);
                OraHelper.DisposeOraParams(parameters);
            }
        }

        /// <summary>
        /// Create a new session in the database.
        /// </summary>
        /// <param name="user">Instance of a User</param>
        /// <param name="leaseTime">Lease time value</param>
        /// <param name="securityDescriptor">The security expressions</param>
        /// <param name="ipAddress">IP address of the host from where the request comes from</param>
        /// <param name="macAddress">MAC address of the host from where the request comes from</param>
        /// <param name="context">The necessary security and audit information</param>
        /// <returns>Instance of a SessionInfo</returns>
        public override SessionInfo CreateNewSession(User user, int leaseTime, Dictionary<string, List<string>> securityDescriptor, string ipAddress, string macAddress, DataAccessContext context)
        {
            Guid sessionId;
            OracleBlob oracleBlob;
            byte[] data;
            OracleParameter[] parameters = null;

            try
            {
                // The session id is generated here, so the caller gets it without reading it back
                // from the database.
                sessionId = Guid.NewGuid();
                // The descriptor dictionary is serialized and written into a BLOB obtained for
                // this context before it is bound as sV_SECURITYDESCRIPTOR.
                oracleBlob = OraHelper.GetBlob(context);
                data = SerializationUtility.ObjectToBytes(securityDescriptor);
                oracleBlob.Write(data, 0, data.Length);

                // The lease time is bound as a decimal, and the cultures are bound as the user's
                // culture names.
                parameters = new OracleParameter[]
                                        {
                                             new OracleParameter("sV_SESSIONID", OracleDbType.Char, Convert.ToString(sessionId), ParameterDirection.Input)
                                            ,new OracleParameter("sV_TENANTID", OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input)
                                            ,new OracleParameter("sV_IDUSR", OracleDbType.Char, Convert.ToString(user.Id), ParameterDirection.Input)
                                            ,new OracleParameter("sV_CULTURE", OracleDbType.Char, user.CultureName, ParameterDirection.Input)
                                            ,new OracleParameter("sV_CURATION", OracleDbType.Decimal, leaseTime, ParameterDirection.Input)
                                            ,new OracleParameter("sV_SECURITYDESCRIPTOR", OracleDbType.Blob, oracleBlob, ParameterDirection.Input)
                                            ,new OracleParameter("sV_IP_ADDRESS", OracleDbType.Varchar2, ipAddress, ParameterDirection.Input)
                                            ,new OracleParameter("sV_MAC_ADDRESS", OracleDbType.Varchar2, macAddress, ParameterDirection.Input)
                                            ,new OracleParameter("sV_UICULTURE", OracleDbType.Char, user.UICultureName, ParameterDirection.Input)
                                        };

                OraHelper.ExecuteNonQuery(context, CommandType.StoredProcedure, "SP_SESS_CREATE", parameters);
            }
            catch (Exception e)
            {
                throw new TechnicalException(Resources.ResourceManager.GetString("ExceptionDbUnexpectedError", Thread.CurrentThread.CurrentCulture), e);
            }
            finally
            {
                OraHelper.DisposeOraParams(parameters);
            }

            // The result is built from the inputs. TimeCreated is taken from TimestampFactory
            // after the call rather than read from the stored row.
            return new SessionInfo(sessionId, user.Id, user.Culture, user.UICulture, TimestampFactory.Instance.UTCNow, leaseTime, securityDescriptor, ipAddress, macAddress, TenantId);
        }

        /// <summary>
        /// Retrieves the current database schema version
        /// </summary>
        /// <param name="context">The necessary security and audit information.</param>
        /// <returns>A version instance that contains the version infos</returns>
        public override Version GetDBSchema(DataAccessContext context)
        {
            // The highest VERSION value is parsed by System.Version, so it must have the form
            // major.minor, with optional build and revision parts.
            return new Version(Convert.ToString(OraHelper.ExecuteScalar(context, CommandType.Text, "SELECT MAX(VERSION) FROM DBVERSION")));
        }

        /// <summary>
        /// Retrieves the most "sessionsCount" recent sessions
        /// </summary>
        /// <param name="sessionsCount">The number of sessions to be retrieved</param>
        /// <param name="context">The necessary security and audit information.</param>
        /// <returns>Collection of "Recent sessions" objects</returns>
        public override List<ToolLogEntry> GetRecentSessions(int sessionsCount, DataAccessContext context)
        {
            List<ToolLogEntry> recentSessionsCollection;
            IDataReader rdr;
            ToolLogEntry recentSession;
            string sqlCommand;

            sqlCommand = @"SELECT ";
           
            sqlCommand += @" "
            + " RID "
            + "	,TIMESTAMP "
            + "	,IDUSR "
            + "	,FIRSTNAME "
            + "	,LASTNAME "
            + "	,USERNAME "
            + "	,IP_ADDRESS "
            + "	,MAC_ADDRESS "
            + " FROM ";

            // The inner query sorts by TIMESTAMP, and the outer ROWNUM filter runs after that
            // sort; Oracle assigns ROWNUM before an ORDER BY at the same level. Tenant sessions
            // are joined to their users, sessions that have a LogOut event in SESSIONS_EVENTS are
            // excluded, and DISTINCT removes repeated rows.
            sqlCommand += @"( "
                + " SELECT DISTINCT "
                + " SESS.RID "
                + "	,SESS.TIMESTAMP "
                + "	,SESS.IDUSR "
                + "	,US.FIRSTNAME "
                + "	,US.LASTNAME "
                + "	,US.USERNAME "
                + "	,SESS.IP_ADDRESS "
                + "	,SESS.MAC_ADDRESS "
                + " FROM"
                + "	SESSIONS SESS "
                + "	INNER JOIN USERS US ON SESS.IDUSR = US.USER_ID " 
                + " WHERE "
                + " SESS.TENANT_ID = " + string.Format("'{0}'", TenantId) + " "
                + "	AND SESS.RID not in (SELECT SESS2.RID FROM SESSIONS_EVENTS SESS2 WHERE SESS2.EVENTTYPE_ID = " + Convert.ToString(SessionEventType.LogOut) + " AND SESS2.TENANT_ID = " + string.Format("'{0}') ", TenantId);

            sqlCommand += @" AND SESS.RID IN (SELECT RID FROM SESSIONS WHERE TENANT_ID = " + string.Format("'{0}') ", TenantId);
            
            // A sessionsCount of 0 or less selects no rows.
            sqlCommand += @" ORDER BY TIMESTAMP DESC) WHERE 1 <= ROWNUM AND ROWNUM <= " + sessionsCount + " "; //the where selects rows in the range between [1,N] where N = the row number that its determined by the "sessionsCount" variable

            recentSessionsCollection = new List<ToolLogEntry>();
            using (rdr = DataAccessHelper.ExecuteReaderQuery(sqlCommand, context))
            {
                // Each row becomes a ToolLogEntry filled by ReadRecentSession. An empty result
                // gives an empty list, not null.
                if (rdr.Read())
                {
                    do
                    {
                        recentSession = new ToolLogEntry();
                        ReadRecentSession(recentSession, rdr);
                        recentSessionsCollection.Add(recentSession);
                    } while (rdr.Read());
                }
            }

            return recentSessionsCollection;
        }

        /// <summary>
        /// To be invoked purge the sessions
        /// </summary>
        /// <param name="context">The necessary security and audit information.</param>
        public override void PurgeSessions(DataAccessContext context)
        {
        }
    }
}
