using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.DataLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;

namespace Fennorix.DataLayer.Configuration.SecurityMemberExtendedPropertyDataAdapters
{
    /// <summary>
    /// The definitions of a tenant's extended properties and the log of their changes, in portable SQL.
    /// </summary>
    public class SecurityMemberExtendedPropertyDataAdapter : GenericDataAdapter<SecurityMemberExtendedProperty>, ISecurityMemberExtendedPropertyDataAdapter
    {
        /// <summary>
        /// Each query starts with the tenant filter, so callers append " AND ..." or " ORDER BY
        /// ..." and never see other tenants' rows. The column order must match ReadProperty's
        /// indexes 0 to 3.
        /// </summary>
        private const string PropertyColumns = "SELECT key, text, member_type, data_type FROM extended_property WHERE tenant_id = @tenant";

        /// <summary>
        /// The column order must match ReadLogEntry's indexes 0 to 9.
        /// </summary>
        private const string LogColumns = "SELECT action_name, member_id, member_name, logged_at, ip_address, mac_address, key, text, data_type, member_type " +
                                          "FROM extended_property_log WHERE tenant_id = @tenant";

        protected override void FillImplementation(SecurityMemberExtendedProperty persistibleObject, DataAccessContext context)
        {
            // A definition that is missing under this key and member type throws
            // ObjectNotFoundException with the key.
            SecurityMemberExtendedProperty property = GetExtendedProperty(persistibleObject.Key, persistibleObject.MemberType, context)
                ?? throw new ObjectNotFoundException(persistibleObject.Key);
            persistibleObject.Text = property.Text;
            persistibleObject.DataType = property.DataType;
        }

        protected override void DropImplementation(SecurityMemberExtendedProperty persistibleObject, DataAccessContext context)
        {
            // The member type is stored as its enum name. It must match the form written by
            // UpdateImplementation and parsed by ReadProperty.
            OrganizationSql.Execute("DELETE FROM extended_property WHERE tenant_id = @tenant AND key = @key AND member_type = @type", context,
                "tenant", TenantId, "key", persistibleObject.Key, "type", persistibleObject.MemberType.ToString());
        }

        /// <summary>
        /// Stores the definition: its text and data type replace those stored under its key and member type, or it is added.
        /// </summary>
        protected override void UpdateImplementation(SecurityMemberExtendedProperty persistibleObject, DataAccessContext context)
        {
            object[] values = { "tenant", TenantId, "key", persistibleObject.Key, "type", persistibleObject.MemberType.ToString(), "text", persistibleObject.Text,
                "dataType", persistibleObject.DataType.ToString() };
            // The same name/value array serves both statements. Zero updated rows means nothing is
            // stored under this tenant, key and member type, so the definition is inserted.
            if (OrganizationSql.Execute("UPDATE extended_property SET text = @text, data_type = @dataType WHERE tenant_id = @tenant AND key = @key AND member_type = @type", context, values) == 0)
                OrganizationSql.Execute("INSERT INTO extended_property (tenant_id, member_type, key, text, data_type) VALUES (@tenant, @type, @key, @text, @dataType)", context, values);
        }

        public virtual List<SecurityMemberExtendedProperty> GetExtendedPropertiesBySecurityMemberType(SecurityMemberType memberType, DataAccessContext context)
        {
            return OrganizationSql.Read(PropertyColumns + " AND member_type = @type ORDER BY key", ReadProperty, context, "tenant", TenantId, "type", memberType.ToString());
        }

        public virtual List<SecurityMemberExtendedProperty> GetAll(DataAccessContext context)
        {
            return OrganizationSql.Read(PropertyColumns + " ORDER BY member_type, key", ReadProperty, context, "tenant", TenantId);
        }

        public virtual SecurityMemberExtendedProperty GetExtendedProperty(string key, SecurityMemberType memberType, DataAccessContext context)
        {
            // Find(p => true) returns the first row read, or null when there is none.
            return OrganizationSql.Read(PropertyColumns + " AND key = @key AND member_type = @type", ReadProperty, context, "tenant", TenantId, "key", key,
                "type", memberType.ToString()).Find(p => true);
        }

        public virtual void WriteLogEntry(ExtendedPropertyLogEntry extendedPropertyLogEntry, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO extended_property_log (tenant_id, action_name, member_id, member_name, logged_at, ip_address, mac_address, key, text, data_type, member_type) " +
                                    "VALUES (@tenant, @action, @member, @memberName, @at, @ip, @mac, @key, @text, @dataType, @memberType)", context, "tenant", TenantId,
                "action", extendedPropertyLogEntry.ActionName, "member", extendedPropertyLogEntry.MemberId, "memberName", extendedPropertyLogEntry.MemberName,
                "at", extendedPropertyLogEntry.TimeStamp, "ip", extendedPropertyLogEntry.IpAddress, "mac", extendedPropertyLogEntry.MacAddress,
                "key", extendedPropertyLogEntry.Key, "text", extendedPropertyLogEntry.Text, "dataType", extendedPropertyLogEntry.DataType.ToString(),
                "memberType", extendedPropertyLogEntry.SecurityMemberType.ToString());
        }

        public virtual void WriteLogEntries(List<ExtendedPropertyLogEntry> extendedPropertyLogEntries, DataAccessContext context)
        {
            // Entries are written in list order, one statement each, all on the given context.
            extendedPropertyLogEntries.ForEach(entry => WriteLogEntry(entry, context));
        }

        public virtual List<ExtendedPropertyLogEntry> GetAllLogEntries(DataAccessContext context)
        {
            // Newest entries come first. The id breaks ties between entries logged at the same
            // instant.
            return OrganizationSql.Read(LogColumns + " ORDER BY logged_at DESC, id DESC", ReadLogEntry, context, "tenant", TenantId);
        }

        public virtual List<ExtendedPropertyLogEntry> GetLogEntries(string key, SecurityMemberType type, DataAccessContext context)
        {
            return OrganizationSql.Read(LogColumns + " AND key = @key AND member_type = @type ORDER BY logged_at DESC, id DESC", ReadLogEntry, context,
                "tenant", TenantId, "key", key, "type", type.ToString());
        }

        /// <summary>
        /// Whether the property's log still holds as many entries as were read: none was removed or added since.
        /// </summary>
        public virtual bool IsValidExtendedPropertyLogEntriesCount(string key, SecurityMemberType type, int entriesCount, DataAccessContext context)
        {
            // Convert.ToInt32 accepts count(*) whether the provider returns it as int or as long.
            return Convert.ToInt32(OrganizationSql.Scalar("SELECT count(*) FROM extended_property_log WHERE tenant_id = @tenant AND key = @key AND member_type = @type", context,
                "tenant", TenantId, "key", key, "type", type.ToString())) == entriesCount;
        }

        public virtual bool IsValidAllExtendedPropertiesLogEntriesCount(int entriesCount, DataAccessContext context)
        {
            return Convert.ToInt32(OrganizationSql.Scalar("SELECT count(*) FROM extended_property_log WHERE tenant_id = @tenant", context, "tenant", TenantId)) == entriesCount;
        }

        private static SecurityMemberExtendedProperty ReadProperty(IDataReader reader)
        {
            return new SecurityMemberExtendedProperty
            {
                Key = reader.GetString(0),
                Text = reader.GetString(1),
                MemberType = GlobalizationHelper.ParseEnum<SecurityMemberType>(reader.GetString(2)),
                DataType = GlobalizationHelper.ParseEnum<ExtendedPropertyDataType>(reader.GetString(3))
            };
        }

        private static ExtendedPropertyLogEntry ReadLogEntry(IDataReader reader)
        {
            return new ExtendedPropertyLogEntry
            {
                ActionName = reader.GetString(0),
                MemberId = OrganizationSql.Guid(reader, 1),
                MemberName = OrganizationSql.String(reader, 2),
                TimeStamp = reader.GetDateTime(3),
                IpAddress = OrganizationSql.String(reader, 4),
                MacAddress = OrganizationSql.String(reader, 5),
                Key = reader.GetString(6),
                Text = OrganizationSql.String(reader, 7),
                DataType = GlobalizationHelper.ParseEnum<ExtendedPropertyDataType>(reader.GetString(8)),
                SecurityMemberType = GlobalizationHelper.ParseEnum<SecurityMemberType>(reader.GetString(9))
            };
        }
    }
}
