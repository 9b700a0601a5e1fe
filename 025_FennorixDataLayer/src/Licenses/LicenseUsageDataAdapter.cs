using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Fennorix.BusinessLayer.License;
using Fennorix.Common;
using Fennorix.DataLayer.Licenses.LicenseUsageHistorySumUpDataAdapter;
using Fennorix.DataLayer.Organization;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses
{
    /// <summary>
    /// The execution points a tenant's flows used, its started flows and responded tasks over time,
    /// its stored attachments and its enabled users of each day, in portable SQL. Times are grouped
    /// in the caller's time zone (UTC when the zone is unknown).
    /// </summary>
    public class LicenseUsageDataAdapter : ILicenseUsageDataAdapter
    {
        /// <summary>
        /// Every insert and every query in this class is scoped to this tenant, except where a
        /// method takes its own tenantId or is noted otherwise.
        /// </summary>
        public Guid TenantId { get; set; }

        /// <summary>
        /// Writes one row per call, stamped with the current UTC time. The tenant comes from
        /// TenantId, not from an argument. The flow step and template step may be null.
        /// </summary>
        public virtual void AddStepExecutionPoints(Guid flowId, Guid? flowStepId, decimal executionPoints, Guid? templateStepId, Guid versionId, Guid templateId, DataAccessContext context)
        {
            OrganizationSql.Execute("INSERT INTO step_execution_points (tenant_id, flow_id, flow_step_id, points, template_step_id, version_id, template_id, created) " +
                                    "VALUES (@tenant, @flow, @step, @points, @templateStep, @version, @template, @at)", context, "tenant", TenantId, "flow", flowId,
                "step", flowStepId, "points", executionPoints, "templateStep", templateStepId, "version", versionId, "template", templateId, "at", DateTime.UtcNow);
        }

        /// <summary>
        /// Records the tenant's enabled users of the day.
        /// </summary>
        public virtual void UpdateHistory(Guid tenantId, DateTime licenseMonthlyEndDate, DataAccessContext context)
        {
            // The count and the sum-up row both use the tenantId argument, not TenantId.
            // Convert.ToInt32 accepts whatever numeric type the engine returns for count(*).
            new LicenseUsageHistorySumUpDataAdapter.LicenseUsageHistorySumUpDataAdapter { TenantId = tenantId }.UpdateSumUp(
                Convert.ToInt32(OrganizationSql.Scalar("SELECT count(*) FROM app_user WHERE tenant_id = @tenant AND enabled", context, "tenant", tenantId)), context);
        }

        public virtual void UpdateHistoryForActiveTenants(DataAccessContext context)
        {
            // Read returns a list, so all the ids are read before the first update runs on the
            // same context. Each tenant gets one row per UTC day; a second run on the same day
            // replaces it.
            foreach (Guid tenant in OrganizationSql.Read("SELECT id FROM tenant WHERE is_active", reader => reader.GetGuid(0), context))
                UpdateHistory(tenant, DateTime.UtcNow, context);
        }

        public virtual void ClearOldHistory(int monthCount, DataAccessContext context)
        {
            // This deletes the rows of every tenant, not only TenantId's. A row on the cutoff day
            // is kept. With monthCount 3 on 15 May, rows before 15 February go; AddMonths clamps,
            // so 31 May gives 28 or 29 February.
            OrganizationSql.Execute("DELETE FROM license_usage_history_sum_up WHERE day < @from", context, "from", DateTime.UtcNow.Date.AddMonths(-monthCount));
        }

        public virtual List<PointsUsage> GetTotalPointsUsage(PointUsageAggregation aggregation, string timeZone, DataAccessContext context)
        {
            // A null query means the usage is summed in memory from the per-template periods.
            string query = GetTotalPointsUsageQuery(aggregation, timeZone);
            if (query != null)
                return OrganizationSql.Read(query, reader => new PointsUsage { DateTime = ReadPeriod(reader["Date"]), Points = Convert.ToDecimal(reader["Points"]) }, context);
            // Sums across all templates and versions of a period. Periods keep the order of their
            // first row, which follows s.created.
            return GetTemplatePointsUsage(aggregation, timeZone, context).GroupBy(usage => usage.DateTime)
                .Select(period => new PointsUsage { DateTime = period.Key, Points = period.Sum(usage => usage.Points) }).ToList();
        }

        public virtual List<TemplatePointsUsage> GetTemplatePointsUsage(PointUsageAggregation aggregation, string timeZone, DataAccessContext context)
        {
            string query = GetTemplatePointsUsageQuery(aggregation, timeZone);
            if (query != null)
                return OrganizationSql.Read(query, reader => new TemplatePointsUsage
                {
                    TemplateId = new Guid(Convert.ToString(reader["TemplateProvidedId"])), DateTime = ReadPeriod(reader["Date"]), Points = Convert.ToDecimal(reader["Points"])
                }, context);
            // The grouping happens here because the period depends on a .NET time zone, so every
            // point row of the tenant is read. The LEFT JOIN keeps points whose version has no
            // package row; their name is null.
            return OrganizationSql.Read("SELECT s.template_id, s.version_id, s.points, s.created, v.name FROM step_execution_points s " +
                                        "LEFT JOIN package v ON v.id = s.version_id WHERE s.tenant_id = @tenant ORDER BY s.created",
                    reader => new TemplatePointsUsage { TemplateId = reader.GetGuid(0), VersionId = reader.GetGuid(1), Points = reader.GetDecimal(2), DateTime = reader.GetDateTime(3),
                                                        TemplateVersionName = reader.IsDBNull(4) ? null : reader.GetString(4) },
                    context, "tenant", TenantId)
                .GroupBy(usage => new { usage.TemplateId, usage.VersionId, usage.TemplateVersionName, Period = Period(usage.DateTime, aggregation, timeZone) })
                .Select(period => new TemplatePointsUsage { TemplateId = period.Key.TemplateId, VersionId = period.Key.VersionId, TemplateVersionName = period.Key.TemplateVersionName,
                                                            DateTime = period.Key.Period, Points = period.Sum(u => u.Points) })
                .ToList();
        }

        public virtual List<RespondedTaskCountHistory> GetRespondedTasksHistory(string timeZone, DataAccessContext context)
        {
            string query = GetRespondedTasksHistoryQuery(timeZone);
            if (query != null)
                return OrganizationSql.Read(query, reader => new RespondedTaskCountHistory { DateTime = ReadPeriod(reader["Date"]), Count = Convert.ToInt32(reader["data"]) }, context);
            // Only tasks that have a response time count. The tenant is taken from the task's
            // flow. Months without tasks are absent from the result.
            return CountByMonth("SELECT t.time_responded FROM flow_step_to t JOIN flow f ON f.id = t.flow_id WHERE f.tenant_id = @tenant AND t.time_responded IS NOT NULL", timeZone, context)
                .Select(month => new RespondedTaskCountHistory { DateTime = month.Key, Count = month.Value }).ToList();
        }

        public virtual List<StartedFlowCountHistory> GetStartedFlowsHistory(string timeZone, DataAccessContext context)
        {
            string query = GetStartedFlowsHistory(timeZone);
            if (query != null)
                return OrganizationSql.Read(query, reader => new StartedFlowCountHistory { DateTime = ReadPeriod(reader["Date"]), Count = Convert.ToInt32(reader["data"]) }, context);
            // Every flow of the tenant counts, in the month it started in the zone.
            return CountByMonth("SELECT time_started FROM flow WHERE tenant_id = @tenant", timeZone, context)
                .Select(month => new StartedFlowCountHistory { DateTime = month.Key, Count = month.Value }).ToList();
        }

        public virtual List<LicenseUsageHistorySumUp> GetLicenseUsageHistorySumUp(string timeZone, DataAccessContext context)
        {
            // Daily rows of the last 12 months, counted back from today's UTC date.
            return new LicenseUsageHistorySumUpDataAdapter.LicenseUsageHistorySumUpDataAdapter { TenantId = TenantId }.GetLicenseUsageSumUp(12, context);
        }

        public virtual decimal GetTenantTotalPointsUsage(Guid tenantId, DataAccessContext context)
        {
            // COALESCE makes a tenant with no point rows yield 0 rather than NULL.
            return Convert.ToDecimal(OrganizationSql.Scalar("SELECT COALESCE(SUM(points), 0) FROM step_execution_points WHERE tenant_id = @tenant", context, "tenant", tenantId));
        }

        /// <summary>
        /// The bytes of the tenant's attachments and of their earlier versions.
        /// </summary>
        public virtual decimal GetDBStorageForTenant(Guid tenantId, DataAccessContext context)
        {
            // The version sizes are summed in their own subquery, so a join cannot count an
            // attachment once per version. Each sum is coalesced, so a tenant without attachments
            // or without versions adds 0.
            return Convert.ToDecimal(OrganizationSql.Scalar("SELECT COALESCE(SUM(a.content_size), 0) + COALESCE((SELECT SUM(v.content_size) FROM flow_attachment_version v " +
                                                            "JOIN flow_attachment va ON va.id = v.attachment_id JOIN flow vf ON vf.id = va.flow_id WHERE vf.tenant_id = @tenant), 0) " +
                                                            "FROM flow_attachment a JOIN flow f ON f.id = a.flow_id WHERE f.tenant_id = @tenant", context, "tenant", tenantId));
        }

        public virtual void AddGuestLicenseUsageHistory(List<GuestLicenseUsage> licenseUsage, Guid flowId, Guid flowStepId, DataAccessContext context)
        {
            // Writes one row per entry, each with its own UTC stamp. An empty list writes nothing.
            foreach (GuestLicenseUsage usage in licenseUsage)
                OrganizationSql.Execute("INSERT INTO guest_license_usage_history (tenant_id, license_id, points, flow_id, flow_step_id, created) " +
                                        "VALUES (@tenant, @license, @points, @flow, @step, @at)", context, "tenant", TenantId, "license", usage.LicenseId,
                    "points", usage.ExecutionPoints, "flow", flowId, "step", flowStepId, "at", DateTime.UtcNow);
        }

        /// <summary>
        /// An engine's own query of the usage (columns Date, Points) grouped by the period in the
        /// zone; null here, where the periods are counted from the rows.
        /// </summary>
        protected virtual string GetTotalPointsUsageQuery(PointUsageAggregation aggregation, string timeZone) => null;

        /// <summary>
        /// As GetTotalPointsUsageQuery, by template (columns TemplateProvidedId, Date, Points).
        /// </summary>
        protected virtual string GetTemplatePointsUsageQuery(PointUsageAggregation aggregation, string timeZone) => null;

        /// <summary>
        /// An engine's own query of the responded tasks of each month (columns Date, data); null here.
        /// </summary>
        protected virtual string GetRespondedTasksHistoryQuery(string timeZone) => null;

        /// <summary>
        /// An engine's own query of the started flows of each month (columns Date, data); null here.
        /// </summary>
        protected virtual string GetStartedFlowsHistory(string timeZone) => null;

        /// <summary>
        /// A period an engine's query gives as text: year-M, year-M-D or year-M-D H.
        /// </summary>
        private static DateTime ReadPeriod(object period)
        {
            // The value is trimmed of the spaces an engine's formatting may leave. "2024-3" gives
            // 1 March 2024, and "2024-3-5 7" gives 07:00 on 5 March. Any other shape throws
            // FormatException.
            return DateTime.ParseExact(Convert.ToString(period).Trim(), new[] { "yyyy-M", "yyyy-M-d", "yyyy-M-d H" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        private IEnumerable<KeyValuePair<DateTime, int>> CountByMonth(string sql, string timeZone, DataAccessContext context)
        {
            // Months come out in ascending order, keyed by their local start. A month with no rows
            // is absent.
            return OrganizationSql.Read(sql, reader => reader.GetDateTime(0), context, "tenant", TenantId).GroupBy(time => Period(time, PointUsageAggregation.Month, timeZone))
                .OrderBy(month => month.Key).Select(month => new KeyValuePair<DateTime, int>(month.Key, month.Count()));
        }

        /// <summary>
        /// The start of the period (month, day, hour or minute) that holds the UTC time in the zone.
        /// </summary>
        private static DateTime Period(DateTime utc, PointUsageAggregation aggregation, string timeZone)
        {
            TimeZoneInfo zone;
            // An unknown zone falls back to UTC instead of failing the report. The zone is looked
            // up again for each row.
            try
            {
                zone = string.IsNullOrEmpty(timeZone) ? TimeZoneInfo.Utc : TimeZoneInfo.FindSystemTimeZoneById(timeZone);
            }
            catch (TimeZoneNotFoundException)
            {
                zone = TimeZoneInfo.Utc;
            }
            // A Local value is first converted to UTC and its kind is then set to Utc, as
            // ConvertTimeFromUtc rejects a Local-kind argument.
            DateTime local = TimeZoneInfo.ConvertTimeFromUtc(DateTime.SpecifyKind(utc.ToUniversalTime(), DateTimeKind.Utc), zone);
            switch (aggregation)
            {
                case PointUsageAggregation.Month:
                    // 23:30 UTC on 31 March in a zone at UTC+2 falls in April, so this gives 1
                    // April.
                    return new DateTime(local.Year, local.Month, 1);
                case PointUsageAggregation.Day:
                    return local.Date;
                case PointUsageAggregation.Hour:
                    // 14:37 gives 14:00.
                    return local.Date.AddHours(local.Hour);
                default:
                    // Minute and any other aggregation drop only the seconds: 14:37:52 gives
                    // 14:37.
                    return local.Date.AddHours(local.Hour).AddMinutes(local.Minute);
            }
        }
    }
}
