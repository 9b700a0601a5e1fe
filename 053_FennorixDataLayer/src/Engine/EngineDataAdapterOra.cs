/*
 * Oracle-specific engine storage for a flow-to-process table, scoped by the inherited TenantId. It
 * covers scheduling and releasing a flow thread, reading a flow's service info under a row lock,
 * deleting processed rows and marking overdue ones as timed out. Writing and releasing both call
 * the RethreadFlowToProcess stored procedure and differ only in the status and check-after values
 * they pass. The locking read and the two parameterised calls require TenantId, while the two bulk
 * statements cover every tenant when it is unset.
 */
using System;
using System.Data;
using Oracle.DataAccess.Client;

using Fennorix.BusinessLayer;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.DataLayer.Oracle;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Fennorix.DataLayer.Properties;

namespace Fennorix.DataLayer.Engine

{
    /// <summary>
    /// Overrides the engine adapter's data operations with Oracle parameters, SQL text and Oracle
    /// error handling.
    /// </summary>
    public class EngineDataAdapterOra : DataLayer.Engine.EngineDataAdapter
    {
        /// <summary>
        /// Schedules the thread with status 0 and a check-after time that GetCheckAfterDate derives
        /// from delay, inside the caller's transaction.
        /// </summary>
        public override void WriteThreadToProcessRequest(Guid flowId, Guid threadId, TimeSpan delay, DataAccessContext context)
        {
            // Checked before the tenant, so a call with neither a transaction nor a tenant reports
            // the missing transaction.
            if (context.Transaction == null)
            {
                throw new TransactionRequiredException();
            }

            if (!TenantId.HasValue)
            {
                throw new TechnicalException(Resources.TenantMustBeSpecified);
            }

            // Guids and the tenant are sent as Char text through Convert.ToString, so the
            // procedure receives them in string form.
            OracleParameter[] parameters = new OracleParameter[]{
                new OracleParameter(DataParameter.TenantIdColumn, OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input),
                new OracleParameter(DataParameter.FlowIDColumn, OracleDbType.Char, Convert.ToString(flowId), ParameterDirection.Input),
                new OracleParameter(DataParameter.ThreadIDColumn, OracleDbType.Char, Convert.ToString(threadId), ParameterDirection.Input),
                new OracleParameter(DataParameter.StatusColumn, OracleDbType.Decimal, 0, ParameterDirection.Input),
                new OracleParameter(DataParameter.CheckAfterColumn, OracleDbType.Date, OraHelper.DateForParameter(GetCheckAfterDate(delay)), ParameterDirection.Input)};
            // Parameters are disposed in finally, so they are released even when the procedure
            // call throws.
            try
            {
                OraHelper.ExecuteNonQuery(context, CommandType.StoredProcedure, DataProcedure.RethreadFlowToProcess, parameters);
            }
            finally
            {
                OraHelper.DisposeOraParams(parameters);
            }
        }

        /// <summary>
        /// Same procedure with status 10 and check-after DateTime.MaxValue, which never reaches the
        /// current time. Unlike WriteThreadToProcessRequest it does not demand a transaction.
        /// </summary>
        public override void ReleaseThreadToProcessRequest(Guid flowId, Guid threadId, DataAccessContext context)
        {
            if (!TenantId.HasValue)
            {
                throw new TechnicalException(Resources.TenantMustBeSpecified);
            }

            OracleParameter[] parameters = new OracleParameter[]{
                new OracleParameter(DataParameter.TenantIdColumn, OracleDbType.Char, Convert.ToString(TenantId), ParameterDirection.Input),
                new OracleParameter(DataParameter.FlowIDColumn, OracleDbType.Char, Convert.ToString(flowId), ParameterDirection.Input),
                new OracleParameter(DataParameter.ThreadIDColumn, OracleDbType.Char, Convert.ToString(threadId), ParameterDirection.Input),
                new OracleParameter(DataParameter.StatusColumn, OracleDbType.Decimal, 10, ParameterDirection.Input),
                new OracleParameter(DataParameter.CheckAfterColumn, OracleDbType.Date, DateTime.MaxValue, ParameterDirection.Input)
                };
            try
            {
                OraHelper.ExecuteNonQuery(context, CommandType.StoredProcedure, DataProcedure.RethreadFlowToProcess, parameters);
            }
            finally
            {
                OraHelper.DisposeOraParams(parameters);
            }
        }


        /// <summary>
        /// Returns null when no row matches. Otherwise it returns the row's service data and sets
        /// timedOut when CheckAfter is at or before the current UTC time; for example, CheckAfter
        /// 10:00 and now 10:05 gives timedOut true with the info still returned.
        /// </summary>
        protected override ServiceInfo GetServiceInfoWithUpdateLock(Guid flowId, DataAccessContext context, out bool timedOut)
        {
            if (!TenantId.HasValue)
            {
                throw new TechnicalException(Resources.TenantMustBeSpecified);
            }

            ServiceInfo result = null;
            // Placeholder {8} is DataColumn.FlowID, matched to flowId, and {1} is the tenant
            // column, matched to TenantId. FOR UPDATE NOWAIT makes Oracle fail at once instead of
            // waiting when another session holds the row, and keeps the row locked until the
            // caller's transaction ends.
            string request =
                string.Format(
                    @"SELECT {0}.{1}, {0}.{2}, {0}.{3}, {0}.{4}, {0}.{5}, {0}.{6}, {0}.{7}, {0}.{11}, {0}.{12}, {0}.{13}, {0}.{14}, {0}.{15} FROM {0} WHERE {0}.{8} = '{9}' AND {0}.{1} = '{10}' FOR UPDATE NOWAIT"
                    , DataTable.FlowToProcess
                    , DataColumn.FtP_TenantId
                    , DataColumn.FtP_FlowID
                    , DataColumn.FtP_Status
                    , DataColumn.FtP_StackID
                    , DataColumn.FtP_CheckAfter
                    , DataColumn.FtP_ServerRoleType
                    , DataColumn.FtP_Service
                    , DataColumn.FlowID
                    , flowId
                    , TenantId
                    , DataColumn.FtP_ServerPort
                    , DataColumn.FtP_ConnectionProtocol
                    , DataColumn.FtP_ServerPath
                    , DataColumn.FtP_ServerMachine
                    , DataColumn.FtP_TargetNamespace
                    );
            // Set before the query so the out value is defined even when no row is found.
            timedOut = false;
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(request, context))
            {
                // Only the first row is read, and the reader is disposed when the using block
                // exits.
                if (reader.Read())
                {
                    if (DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[DataColumn.FtP_CheckAfter]) <=
                        TimestampFactory.Instance.UTCNow)
                    {
                        timedOut = true;
                    }

                    // Path and Namespace become null on DBNull; the other columns are converted
                    // directly, and Protocol is parsed into ConnectionProtocol by name.
                    result = new ServiceInfo
                                {
                                    Id = new Guid(Convert.ToString(reader[DataColumn.FtP_StackID])),
                                    ConnectionPort = Convert.ToInt32(
                                                        reader[DataColumn.FtP_ServerPort]),
                                    Protocol =
                                        GlobalizationHelper.ParseEnum<ConnectionProtocol>(
                                            Convert.ToString((
                                                                 reader[DataColumn.FtP_ConnectionProtocol]))),
                                    Path = (DBNull.Value ==
                                            reader[DataColumn.FtP_ServerPath])
                                            ? (null)
                                            : (Convert.ToString(reader[DataColumn.FtP_ServerPath])),
                                    ServerLocation =
                                        Convert.ToString(
                                            reader[DataColumn.FtP_ServerMachine]),
                                    Service =
                                        Convert.ToString(reader[DataColumn.FtP_Service]),
                                    Namespace =
                                        (DBNull.Value == reader[DataColumn.FtP_TargetNamespace]) ?
                                        (null)
                                        : Convert.ToString(reader[DataColumn.FtP_TargetNamespace])
                                };

                }
            }
            return result;
        }

        /// <summary>
        /// Deletes rows whose status equals FlowState.Processed, limited to one tenant only when
        /// TenantId has a value.
        /// </summary>
        public override void PurgueProcessedThreads(DataAccessContext context)
        {
            try
            {
                // With tenant T this builds "DELETE FROM table WHERE  tenantcol = 'T' AND
                // statuscol = 'n'", where n is the enum's integer value quoted as text. The
                // helper's non-logging variant is used here.
                DataAccessHelper.ExecuteNonQueryWithoutLoggingError(
                    @"DELETE FROM " + DataTable.FlowToProcess + " WHERE " +
                    (TenantId.HasValue ? string.Format(" " + DataColumn.FtP_TenantId + " = '{0}' AND", TenantId) : string.Empty) +
                    " " + DataColumn.FtP_Status + " = '" + (int)FlowState.Processed + "'",
                    context);
            }
            catch (OracleException ex)
            {
                // Oracle error 1013 becomes a System.TimeoutException wrapping the original; any
                // other Oracle error is rethrown.
                if (ex.Number == 1013)
                    throw new System.TimeoutException(null, ex);
                else
                    throw ex;
            }
        }

        /// <summary>
        /// Updates rather than deletes: rows still in ToProcess whose CheckAfter is at or before
        /// the current UTC time get status TimedOut.
        /// </summary>
        public override void PurgeTimedOutFlows(DataAccessContext context)
        {
            try
            {
                // The current time is written into the SQL through
                // DataAccessHelper.ForDateTimeOffset, and the tenant filter is added only when
                // TenantId is set.
                DataAccessHelper.ExecuteNonQuery(
                    @"UPDATE " + DataTable.FlowToProcess +
                    " SET " + DataColumn.FtP_Status + " = '" + (int)FlowState.TimedOut + "'"
                    + @" WHERE " +
                    (TenantId.HasValue ? string.Format(" " + DataColumn.FtP_TenantId + " = '{0}' AND", TenantId) : string.Empty)
                    + " " + DataColumn.FtP_CheckAfter + @" <= " + DataAccessHelper.ForDateTimeOffset(TimestampFactory.Instance.UTCNow) + " AND "
                    + DataColumn.FtP_Status + " = '" + (int)FlowState.ToProcess + "'",
                    context);
            }
            catch (OracleException ex)
            {
                // Maps error 1013 to TimeoutException the same way as PurgueProcessedThreads.
                if (ex.Number == 1013)
                    throw new System.TimeoutException(null, ex);
                else
                    throw ex;
            }
        }
    }
}
