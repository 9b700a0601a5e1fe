using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Security;
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Security.SessionDataAdapters
{
    /// <summary>
    /// Sessions and tool log entries in portable SQL; provider-specific adapters derive from it.
    /// </summary>
    public class SessionDataAdapter : GenericDataAdapter<SessionInfo>, ISessionDataAdapter
    {
        protected override void FillImplementation(SessionInfo persistibleObject, DataAccessContext context)
        {
            // The column order here fixes the ordinals read below: 0 tenant through 8 mac address.
            const string sql = "SELECT tenant_id, user_id, created_at, lease_duration, culture, ui_culture, security_descriptor, ip_address, mac_address FROM session_info WHERE id = @id";
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id)))
            {
                // With no row for the id, the object is left exactly as it came in.
                if (!reader.Read())
                    return;
                persistibleObject.TenantId = reader.GetGuid(0);
                persistibleObject.UserId = reader.GetGuid(1);
                persistibleObject.TimeCreated = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[2]);
                persistibleObject.LeaseDuration = reader.GetInt32(3);
                // Only the culture names are stored. GetCultureInfo rebuilds the objects and
                // throws CultureNotFoundException for a name the runtime does not know.
                persistibleObject.Culture = CultureInfo.GetCultureInfo(reader.GetString(4));
                persistibleObject.UICulture = CultureInfo.GetCultureInfo(reader.GetString(5));
                // A NULL descriptor leaves SecurityDescriptors as it was. Otherwise the bytes must
                // be what CreateNewSession serialized, and they must cast back to the same
                // dictionary type.
                if (!reader.IsDBNull(6))
                    persistibleObject.SecurityDescriptors = (Dictionary<string, List<string>>)new BinaryFormatter().Deserialize(new MemoryStream((byte[])reader[6]));
                persistibleObject.IPAddress = reader.IsDBNull(7) ? null : reader.GetString(7);
                persistibleObject.MacAddress = reader.IsDBNull(8) ? null : reader.GetString(8);
            }
        }

        /// <summary>
        /// Builds the session in memory and inserts its row. The returned object carries the user's
        /// culture objects, while the row stores their names, which FillImplementation reads back.
        /// </summary>
        public virtual SessionInfo CreateNewSession(User user, int leaseTime, Dictionary<string, List<string>> securityDescriptor, string ipAddress, string macAddress, DataAccessContext context)
        {
            var session = new SessionInfo
            {
                Id = Guid.NewGuid(),
                TenantId = TenantId,
                UserId = user.Id,
                TimeCreated = TimestampFactory.Instance.UTCNow,
                LeaseDuration = leaseTime,
                Culture = user.Culture,
                UICulture = user.UICulture,
                SecurityDescriptors = securityDescriptor,
                IPAddress = ipAddress,
                MacAddress = macAddress
            };
            // The descriptor goes in as BinaryFormatter bytes, which FillImplementation
            // deserializes into the same dictionary type.
            var descriptor = new MemoryStream();
            new BinaryFormatter().Serialize(descriptor, securityDescriptor);
            const string sql = "INSERT INTO session_info (id, tenant_id, user_id, created_at, lease_duration, culture, ui_culture, security_descriptor, ip_address, mac_address) " +
                               "VALUES (@id, @tenant, @user, @created, @lease, @culture, @uiCulture, @descriptor, @ip, @mac)";
            DataAccessHelper.ExecuteNonQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "id", session.Id),
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "user", user.Id),
                DataAccessHelper.CreateParameter(context, "created", session.TimeCreated),
                DataAccessHelper.CreateParameter(context, "lease", leaseTime),
                DataAccessHelper.CreateParameter(context, "culture", user.CultureName),
                DataAccessHelper.CreateParameter(context, "uiCulture", user.UICultureName),
                DataAccessHelper.CreateParameter(context, "descriptor", descriptor.ToArray()),
                DataAccessHelper.CreateParameter(context, "ip", ipAddress),
                DataAccessHelper.CreateParameter(context, "mac", macAddress));
            return session;
        }

        /// <summary>
        /// Always 1.0, whatever the database holds.
        /// </summary>
        public virtual Version GetDBSchema(DataAccessContext context)
        {
            return new Version(1, 0);
        }

        /// <summary>
        /// The event type is stored as its enum name. Reads parse that name back, so renaming a
        /// SessionEventType member leaves older rows unreadable.
        /// </summary>
        public virtual void WriteToolLogEntry(ToolLogEntry logEntry, DataAccessContext context)
        {
            const string sql = "INSERT INTO tool_log_entry (tenant_id, session_id, user_id, tool_name, tool_version, event_type, logged_at) " +
                               "VALUES (@tenant, @session, @user, @tool, @version, @event, @logged)";
            DataAccessHelper.ExecuteNonQuery(sql, context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId),
                DataAccessHelper.CreateParameter(context, "session", logEntry.SessionId),
                DataAccessHelper.CreateParameter(context, "user", logEntry.UserId),
                DataAccessHelper.CreateParameter(context, "tool", logEntry.ToolName),
                DataAccessHelper.CreateParameter(context, "version", logEntry.ToolVersion),
                DataAccessHelper.CreateParameter(context, "event", logEntry.EventType.ToString()),
                DataAccessHelper.CreateParameter(context, "logged", logEntry.Timestamp));
        }

        public virtual List<ToolLogEntry> GetToolLogEntries(DataAccessContext context)
        {
            return ReadToolLogEntries("SELECT session_id, user_id, tool_name, tool_version, event_type, logged_at FROM tool_log_entry WHERE tenant_id = @tenant ORDER BY logged_at DESC", context);
        }

        /// <summary>
        /// The newest LoginSuccess entries. A negative count is clamped to 0, so LIMIT 0 returns an
        /// empty list.
        /// </summary>
        public virtual List<ToolLogEntry> GetRecentSessions(int sessionsCount, DataAccessContext context)
        {
            // The literal must equal the name WriteToolLogEntry stores for
            // SessionEventType.LoginSuccess.
            return ReadToolLogEntries("SELECT session_id, user_id, tool_name, tool_version, event_type, logged_at FROM tool_log_entry WHERE tenant_id = @tenant AND event_type = 'LoginSuccess' ORDER BY logged_at DESC LIMIT " + Math.Max(sessionsCount, 0), context);
        }

        /// <summary>
        /// A log-on of an engine's recent sessions query: the session (RID), its user (IDUSR) and
        /// time (TIMESTAMP).
        /// </summary>
        protected static void ReadRecentSession(ToolLogEntry recentSession, IDataReader reader)
        {
            // Going through a string accepts an id column typed either as Guid or as text.
            recentSession.SessionId = new Guid(Convert.ToString(reader["RID"]));
            recentSession.UserId = new Guid(Convert.ToString(reader["IDUSR"]));
            recentSession.EventType = SessionEventType.LoginSuccess;
            recentSession.Timestamp = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader["TIMESTAMP"]);
        }

        private List<ToolLogEntry> ReadToolLogEntries(string sql, DataAccessContext context)
        {
            var entries = new List<ToolLogEntry>();
            using (IDataReader reader = DataAccessHelper.ExecuteReaderQuery(sql, context, DataAccessHelper.CreateParameter(context, "tenant", TenantId)))
            {
                while (reader.Read())
                {
                    entries.Add(new ToolLogEntry
                    {
                        SessionId = reader.IsDBNull(0) ? Guid.Empty : reader.GetGuid(0),
                        UserId = reader.IsDBNull(1) ? Guid.Empty : reader.GetGuid(1),
                        ToolName = reader.IsDBNull(2) ? null : reader.GetString(2),
                        ToolVersion = reader.IsDBNull(3) ? null : reader.GetString(3),
                        EventType = GlobalizationHelper.ParseEnum<SessionEventType>(reader.GetString(4)),
                        Timestamp = DataAccessHelper.ReadDateTimeOffsetAsUTC(reader[5])
                    });
                }
            }
            return entries;
        }

        /// <summary>
        /// Sessions end by CloseSession; as in the Oracle adapter, nothing is purged here.
        /// </summary>
        public virtual void PurgeSessions(DataAccessContext context)
        {
        }

        /// <summary>
        /// Removes every session of this adapter's tenant.
        /// </summary>
        public virtual void DeleteSessions(DataAccessContext context)
        {
            DataAccessHelper.ExecuteNonQuery("DELETE FROM session_info WHERE tenant_id = @tenant", context,
                DataAccessHelper.CreateParameter(context, "tenant", TenantId));
        }

        protected override void DropImplementation(SessionInfo persistibleObject, DataAccessContext context)
        {
            // Deletes by id alone, with no tenant condition.
            DataAccessHelper.ExecuteNonQuery("DELETE FROM session_info WHERE id = @id", context,
                DataAccessHelper.CreateParameter(context, "id", persistibleObject.Id));
        }
    }
}
