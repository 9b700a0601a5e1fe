/*
 * Declares data access for SessionInfo records. It creates a session for a User with a lease time,
 * a security descriptor and client addresses, and reads the database schema version. It also
 * writes and reads tool log entries and offers two bulk session operations that take only the
 * context.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using Qframework.Common.DataLayer;
using Qframework.Common;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Fennorix.BusinessLayer.Organization;

namespace Fennorix.DataLayer.Security.SessionDataAdapters
{
    public interface ISessionDataAdapter:IDataAdapter<SessionInfo>
    {
        /// <summary>
        /// leaseTime is an int, and securityDescriptor has the shape returned by
        /// IUserDataAdapter.GetSecurityDescriptor; the created SessionInfo is returned.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        SessionInfo CreateNewSession(User user, int leaseTime, Dictionary<string, List<string>> securityDescriptor, string ipAddress, string macAddress, DataAccessContext context);

        /// <summary>
        /// Returns a System.Version describing the database schema rather than any session data.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        Version GetDBSchema(DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        void WriteToolLogEntry(ToolLogEntry logEntry, DataAccessContext context);

        [ConnectionHandling(ConnectionState.Close)]
        List<ToolLogEntry> GetToolLogEntries(DataAccessContext context);

        /// <summary>
        /// sessionsCount is an int that bounds the request and is passed along with the context.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        List<ToolLogEntry> GetRecentSessions(int sessionsCount, DataAccessContext context);

        /// <summary>
        /// Both this and DeleteSessions below take only the context, so neither selects sessions by
        /// user or id.
        /// </summary>
        [ConnectionHandling(ConnectionState.Close)]
        void PurgeSessions(DataAccessContext context);
        
        [ConnectionHandling(ConnectionState.Close)]
        void DeleteSessions(DataAccessContext context);
    }
}
