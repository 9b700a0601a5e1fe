using System;
using System.Collections.Generic;
using System.Data;
using Fennorix.BusinessLayer.Configuration;
using Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter;
using Fennorix.DataLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;
using Qframework.Common.Exceptions;
using Qframework.Common.Security.Licenses;

namespace Fennorix.DataLayer.Licenses
{
    /// <summary>
    /// The tenant's stored licences and the log of the actions on them, in portable SQL. A licence
    /// is active while it is enabled and not past its due date.
    /// </summary>
    public class LicenseDataAdapter : GenericDataAdapter<License>, ILicenseDataAdapter
    {
        /// <summary>
        /// The text starts with SELECT and the tenant filter, so callers add their conditions with
        /// AND. Ordinals match ReadLicense.
        /// </summary>
        private const string Columns = "SELECT id, product_id, license_type, users_count, ai_credits, due_date, monthly_start_date, enabled, content FROM license WHERE tenant_id = @tenant";

        private const string Active = " AND enabled AND due_date >= @now";

        protected override void FillImplementation(License persistibleObject, DataAccessContext context)
        {
            // GetLicense also returns disabled and expired licences, so Fill works for them too.
            License license = GetLicense(persistibleObject.Id, context) ?? throw new ObjectNotFoundException(persistibleObject.Id.ToString());
            persistibleObject.ProductId = license.ProductId;
            persistibleObject.LicenseType = license.LicenseType;
            persistibleObject.UsersCount = license.UsersCount;
            persistibleObject.AICredits = license.AICredits;
            persistibleObject.DueDate = license.DueDate;
            persistibleObject.MonthlyStartDate = license.MonthlyStartDate;
            persistibleObject.Enabled = license.Enabled;
            persistibleObject.Content = license.Content;
        }

        protected override void DropImplementation(License persistibleObject, DataAccessContext context)
        {
            OrganizationSql.Execute("DELETE FROM license WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", persistibleObject.Id);
        }

        protected override void UpdateImplementation(License persistibleObject, DataAccessContext context)
        {
            // Update is a delete followed by an insert, so it also stores a licence that did not
            // exist, and every column comes from the object.
            DropImplementation(persistibleObject, context);
            OrganizationSql.Execute("INSERT INTO license (id, tenant_id, product_id, license_type, users_count, ai_credits, due_date, monthly_start_date, enabled, content) " +
                                    "VALUES (@id, @tenant, @product, @type, @users, @credits, @due, @monthly, @enabled, @content)", context,
                "id", persistibleObject.Id, "tenant", TenantId, "product", persistibleObject.ProductId, "type", persistibleObject.LicenseType.ToString(),
                "users", persistibleObject.UsersCount, "credits", persistibleObject.AICredits, "due", persistibleObject.DueDate,
                "monthly", (object)persistibleObject.MonthlyStartDate ?? DBNull.Value, "enabled", persistibleObject.Enabled, "content", persistibleObject.Content);
        }

        public virtual List<License> GetAll(bool getInactiveLicenses, DataAccessContext context)
        {
            // Results are ordered by due date, earliest first. Passing true also includes disabled
            // and expired licences.
            return OrganizationSql.Read(Columns + (getInactiveLicenses ? "" : Active) + " ORDER BY due_date", ReadLicense, context, "tenant", TenantId, "now", DateTime.UtcNow);
        }

        public virtual void WriteLogEntry(LicenseLogEntry licenseLogEntry, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO license_log (tenant_id, license_id, action_name, member_id, member_name, logged_at, ip_address, mac_address) " +
                                    "VALUES (@tenant, @license, @action, @member, @memberName, @at, @ip, @mac)", context, "tenant", TenantId,
                "license", licenseLogEntry.LicenseId, "action", licenseLogEntry.ActionName, "member", licenseLogEntry.MemberId, "memberName", licenseLogEntry.MemberName,
                "at", licenseLogEntry.TimeStamp, "ip", licenseLogEntry.IpAddress, "mac", licenseLogEntry.MacAddress);
        }

        public virtual List<LicenseLogEntry> GetAllLogEntries(DataAccessContext context)
        {
            // The log is read newest first, with id DESC breaking ties between equal timestamps.
            return OrganizationSql.Read("SELECT license_id, action_name, member_id, member_name, logged_at, ip_address, mac_address FROM license_log WHERE tenant_id = @tenant ORDER BY logged_at DESC, id DESC",
                reader => new LicenseLogEntry
                {
                    LicenseId = reader.GetGuid(0),
                    ActionName = reader.GetString(1),
                    MemberId = OrganizationSql.Guid(reader, 2),
                    MemberName = OrganizationSql.String(reader, 3),
                    TimeStamp = reader.GetDateTime(4),
                    IpAddress = OrganizationSql.String(reader, 5),
                    MacAddress = OrganizationSql.String(reader, 6)
                }, context, "tenant", TenantId);
        }

        /// <summary>
        /// Whether the log still holds as many entries as were read: none was removed or added since.
        /// </summary>
        public virtual bool IsValidAllLicensesLogEntriesCount(int entriesCount, DataAccessContext context)
        {
            // Only the tenant's entries are counted, the same set that GetAllLogEntries reads.
            return Convert.ToInt32(OrganizationSql.Scalar("SELECT count(*) FROM license_log WHERE tenant_id = @tenant", context, "tenant", TenantId)) == entriesCount;
        }

        /// <summary>
        /// The licence of the id, active or not; null when the tenant holds none.
        /// </summary>
        public virtual License GetLicense(Guid licenseId, DataAccessContext context)
        {
            // Find(l => true) gives the first row, or null when the list is empty.
            return OrganizationSql.Read(Columns + " AND id = @id", ReadLicense, context, "tenant", TenantId, "id", licenseId).Find(l => true);
        }

        public virtual bool Exists(Guid licenseId, DataAccessContext context)
        {
            return GetLicense(licenseId, context) != null;
        }

        /// <summary>
        /// The earliest monthly start date of the active licences.
        /// </summary>
        public virtual DateTime? GetLicenseMonthlyStartDate(DataAccessContext context)
        {
            // min ignores NULL. With no active licence, or no start dates, the result is DBNull
            // and null is returned.
            object date = OrganizationSql.Scalar("SELECT min(monthly_start_date) FROM license WHERE tenant_id = @tenant" + Active, context, "tenant", TenantId, "now", DateTime.UtcNow);
            return date == null || date is DBNull ? (DateTime?)null : Convert.ToDateTime(date);
        }

        public virtual void DisableLicense(Guid licenseId, DataAccessContext context)
        {
            OrganizationSql.Execute("UPDATE license SET enabled = FALSE WHERE tenant_id = @tenant AND id = @id", context, "tenant", TenantId, "id", licenseId);
        }

        /// <summary>
        /// The AI credits of the active licences less those the tenant's AI template generations used.
        /// </summary>
        public virtual int GetAvailableAICredits(DataAccessContext context)
        {
            // coalesce gives 0 when no licence is active.
            int credits = Convert.ToInt32(OrganizationSql.Scalar("SELECT coalesce(sum(ai_credits), 0) FROM license WHERE tenant_id = @tenant" + Active, context, "tenant", TenantId, "now", DateTime.UtcNow));
            // Every successful generation counts, with no date limit. A result below zero is
            // raised to 0: 10 credits with 12 used gives 0.
            return Math.Max(0, credits - new AITemplateGenerationUsageDataAdapter { TenantId = TenantId }.GetUsedAICredits(context));
        }

        private static License ReadLicense(IDataReader reader)
        {
            return new License
            {
                Id = reader.GetGuid(0),
                ProductId = OrganizationSql.Guid(reader, 1),
                LicenseType = (ProductLicenseType)Enum.Parse(typeof(ProductLicenseType), reader.GetString(2)),
                UsersCount = reader.GetInt32(3),
                AICredits = reader.GetInt32(4),
                DueDate = reader.GetDateTime(5),
                MonthlyStartDate = reader.IsDBNull(6) ? (DateTime?)null : reader.GetDateTime(6),
                Enabled = reader.GetBoolean(7),
                Content = OrganizationSql.String(reader, 8)
            };
        }
    }
}
