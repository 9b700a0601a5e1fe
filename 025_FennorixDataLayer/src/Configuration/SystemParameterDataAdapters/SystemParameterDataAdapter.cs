using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Configuration.SystemParameterDataAdapters
{
    /// <summary>
    /// The system parameters stored for a tenant or common to all (no tenant), and the log of their
    /// changes, in portable SQL.
    /// </summary>
    public class SystemParameterDataAdapter : GenericDataAdapter<SystemParameter>, ISystemParameterDataAdapter
    {
        /// <summary>
        /// This has no WHERE, so callers add their own. tenant_id is read only to derive IsCommon.
        /// </summary>
        private const string Columns = "SELECT name, value, default_value, use_default_value, configuration, tenant_id, can_update FROM system_parameter";

        /// <summary>
        /// This is already limited to the tenant, so callers append " AND ..." or the ORDER BY.
        /// </summary>
        private const string LogColumns = "SELECT action_name, member_id, member_name, logged_at, ip_address, mac_address, name, value FROM system_parameter_log WHERE tenant_id = @tenant";

        protected override void FillImplementation(SystemParameter persistibleObject, DataAccessContext context)
        {
            // GetByName falls back to the common parameter, so Fill may load a common one.
            // IsCommon is then true.
            SystemParameter parameter = GetByName(persistibleObject.Name, context) ?? throw new ObjectNotFoundException(persistibleObject.Name);
            persistibleObject.Value = parameter.Value;
            persistibleObject.DefaultValue = parameter.DefaultValue;
            persistibleObject.UseDefaultValue = parameter.UseDefaultValue;
            persistibleObject.Configuration = parameter.Configuration;
            persistibleObject.IsCommon = parameter.IsCommon;
            persistibleObject.CanUpdate = parameter.CanUpdate;
        }

        protected override void DropImplementation(SystemParameter persistibleObject, DataAccessContext context)
        {
            // tenant_id = @tenant never matches NULL, so only the tenant's own row goes. After the
            // drop, GetByName returns the common parameter of the same name.
            OrganizationSql.Execute("DELETE FROM system_parameter WHERE tenant_id = @tenant AND name = @name", context, "tenant", TenantId, "name", persistibleObject.Name);
        }

        /// <summary>
        /// The tenant's parameters and the common ones (filterByTenant), or those of every tenant.
        /// </summary>
        public virtual List<SystemParameter> GetAll(DataAccessContext context, bool filterByTenant = true)
        {
            // Without the filter there is no WHERE and @tenant goes unused. A name may then appear
            // once per tenant plus once as common.
            return OrganizationSql.Read(Columns + (filterByTenant ? " WHERE tenant_id = @tenant OR tenant_id IS NULL" : "") + " ORDER BY name", ReadParameter, context, "tenant", TenantId);
        }

        /// <summary>
        /// The tenant's parameter of the name, else the common one; null when there is none.
        /// </summary>
        public virtual SystemParameter GetByName(string name, DataAccessContext context)
        {
            // The CASE puts the tenant's row (0) before the common one (1). With both present for
            // a name, Find returns the tenant's row.
            return OrganizationSql.Read(Columns + " WHERE name = @name AND (tenant_id = @tenant OR tenant_id IS NULL) ORDER BY CASE WHEN tenant_id IS NULL THEN 1 ELSE 0 END", ReadParameter, context,
                "name", name, "tenant", TenantId).Find(p => true);
        }

        public virtual void WriteLogEntry(SystemParameterLogEntry systemParameterLogEntry, DataAccessContext context)
        {
            // The log row always takes the adapter's TenantId, whatever tenant the entry carries.
            OrganizationSql.Execute("INSERT INTO system_parameter_log (tenant_id, action_name, member_id, member_name, logged_at, ip_address, mac_address, name, value) " +
                                    "VALUES (@tenant, @action, @member, @memberName, @at, @ip, @mac, @name, @value)", context, "tenant", TenantId,
                "action", systemParameterLogEntry.ActionName, "member", systemParameterLogEntry.MemberId, "memberName", systemParameterLogEntry.MemberName,
                "at", systemParameterLogEntry.TimeStamp, "ip", systemParameterLogEntry.IpAddress, "mac", systemParameterLogEntry.MacAddress,
                "name", systemParameterLogEntry.Name, "value", systemParameterLogEntry.Value);
        }

        public virtual List<SystemParameterLogEntry> GetAllLogEntries(DataAccessContext context)
        {
            // Newest first, and entries with the same logged_at are ordered by id, so the order is
            // repeatable.
            return OrganizationSql.Read(LogColumns + " ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId);
        }

        public virtual List<SystemParameterLogEntry> GetLogEntries(string systemParameterName, DataAccessContext context)
        {
            return OrganizationSql.Read(LogColumns + " AND name = @name ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId, "name", systemParameterName);
        }

        /// <summary>
        /// Whether the parameter's log still holds as many entries as were read: none was removed or added since.
        /// </summary>
        public virtual bool IsValidSystemParameterLogEntriesCount(string systemParameterName, int entriesCount, DataAccessContext context)
        {
            // This reads every entry of the name just to count them.
            return GetLogEntries(systemParameterName, context).Count == entriesCount;
        }

        public virtual bool IsValidAllSystemParametersLogEntriesCount(int entriesCount, DataAccessContext context)
        {
            return GetAllLogEntries(context).Count == entriesCount;
        }

        /// <summary>
        /// The value the parameter was last given at or before the date; null before its first change.
        /// </summary>
        public virtual string GetSystemParameterLogValue(string systemParameterName, DateTime logDate, DataAccessContext context)
        {
            // Entries come newest first, so the first at or before logDate is the latest change up
            // to then. For example, changes on days 1, 5 and 9 with logDate on day 6 give the
            // value from day 5.
            return GetLogEntries(systemParameterName, context).Find(entry => entry.TimeStamp <= logDate)?.Value;
        }

        public virtual bool CanUpdateSystemParameter(string systemParameterName, DataAccessContext context)
        {
            // An unknown name gives false.
            return GetByName(systemParameterName, context)?.CanUpdate == true;
        }

        public virtual bool IsCommonSystemParameter(string systemParameterName, DataAccessContext context)
        {
            return GetByName(systemParameterName, context)?.IsCommon == true;
        }

        /// <summary>
        /// IsCommon is true exactly when tenant_id is NULL.
        /// </summary>
        private static SystemParameter ReadParameter(IDataReader reader)
        {
            return new SystemParameter
            {
                Name = reader.GetString(0),
                Value = OrganizationSql.String(reader, 1),
                DefaultValue = OrganizationSql.String(reader, 2),
                UseDefaultValue = reader.GetBoolean(3),
                Configuration = OrganizationSql.String(reader, 4),
                IsCommon = reader.IsDBNull(5),
                CanUpdate = reader.GetBoolean(6)
            };
        }

        private static SystemParameterLogEntry ReadLogEntry(IDataReader reader)
        {
            return new SystemParameterLogEntry
            {
                ActionName = reader.GetString(0),
                MemberId = OrganizationSql.Guid(reader, 1),
                MemberName = OrganizationSql.String(reader, 2),
                TimeStamp = reader.GetDateTime(3),
                IpAddress = OrganizationSql.String(reader, 4),
                MacAddress = OrganizationSql.String(reader, 5),
                Name = reader.GetString(6),
                Value = OrganizationSql.String(reader, 7)
            };
        }
    }
}
