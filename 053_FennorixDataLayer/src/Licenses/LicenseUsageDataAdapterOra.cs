/*
 * Builds SQL text for the current tenant's license usage reports. The points queries count
 * flowTemplateUsages rows grouped by a date label built from CreatedDate in the user's time zone,
 * at month, day or hour level as chosen by GetDBUtilizedTimeColumns. One points query gives totals
 * per period and the other gives totals per template and period. The two history queries give
 * monthly counts of responded tasks and of started flows, and every method only returns the query
 * string.
 */
using Fennorix.Common;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Licenses
{
    public class LicenseUsageDataAdapterOra : LicenseUsageDataAdapter
    {
        /// <summary>
        /// One row per period label, with Points counting the usage rows in that period.
        /// </summary>
        protected override string GetTotalPointsUsageQuery(PointUsageAggregation aggregation, string timeZone)
        {
            string selectDateColumn;
            string groupByDateColumn;
            // The select and group-by expressions come back as identical text, so the selected
            // Date column is exactly the grouped expression.
            GetDBUtilizedTimeColumns(aggregation, out selectDateColumn, out groupByDateColumn, timeZone);

            return @"SELECT " + selectDateColumn + @" AS [Date], COUNT(TemplateUsageId) AS Points
                FROM fennorix.flowTemplateUsages (NOLOCK)" +
                @" WHERE TenantProvidedId = '" + TenantId + @"'
                GROUP BY " + groupByDateColumn;
        }

        protected override string GetTemplatePointsUsageQuery(PointUsageAggregation aggregation, string timeZone)
        {
            string selectDateColumn;
            string groupByDateColumn;
            GetDBUtilizedTimeColumns(aggregation, out selectDateColumn, out groupByDateColumn, timeZone);

            // TenantProvidedId is fixed by the WHERE clause, so grouping on it as well still
            // yields one row per template and period.
            return @"SELECT TemplateProvidedId, " + selectDateColumn + @" AS [Date], COUNT(TemplateUsageId) AS Points
                FROM fennorix.flowTemplateUsages (NOLOCK)" +
                @" WHERE TenantProvidedId = '" + TenantId + @"'
                GROUP BY TenantProvidedId, TemplateProvidedId," + groupByDateColumn;
        }

        /// <summary>
        /// Both out values are built from the same converted CreatedDate expression, so each branch
        /// gives equal select and group-by text.
        /// </summary>
        private static void GetDBUtilizedTimeColumns(PointUsageAggregation aggregation, out string selectDateColumn, out string groupByDateColumn, string timeZone)
        {
            string createdDateOffsetConvertedToUserTimeZone = DataAccessHelper.GetColumnInUserTimeZone("CreatedDate", timeZone);
            // Labels are not zero-padded: month five of a year gives the year followed by "-5",
            // and a day label adds "-" and the day, such as "-7".
            switch (aggregation)
            {
                case PointUsageAggregation.Month:
                    selectDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(4)) 
                        + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2)) ";
                    groupByDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(4))" +
                        " + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2)) ";
                    break;
                case PointUsageAggregation.Day:
                    selectDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(4)) 
                        + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2))" +
                        " + '-' + CAST(DAY(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2)) ";
                    groupByDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(4)) 
                        + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2))" +
                        " + '-' + CAST(DAY(" + createdDateOffsetConvertedToUserTimeZone + @") AS varchar(2)) ";
                    break;
                // Covers every value other than Month and Day, adding a space and the hour from
                // DATEPART, so two in the afternoon appends " 14" to the day label.
                default:
                    selectDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(4))" +
                        " + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(2))" +
                        " + '-' + CAST(DAY(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(2))" +
                        " + ' ' + CAST(DATEPART(hh," + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(3)) ";
                    groupByDateColumn = @"CAST(YEAR(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(4))" +
                        " + '-' + CAST(MONTH(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(2))" +
                        " + '-' + CAST(DAY(" + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(2))" +
                        " + ' ' + CAST(DATEPART(hh," + createdDateOffsetConvertedToUserTimeZone + ") AS varchar(3)) ";
                    break;
            }
        }

        /// <summary>
        /// Counts FlowRoleHistory rows per month of ModifiedDate whose EditAction equals the
        /// RoleResponse byte, which matches the byte that UpdateFlowRoleHistory stores.
        /// </summary>
        protected override string GetRespondedTasksHistoryQuery(string timeZone)
        {
            return @"SELECT 
				   CAST(YEAR(" + DataAccessHelper.GetColumnInUserTimeZone("ModifiedDate", timeZone) + ") AS varchar(4))" +
                @" + '-' + CAST(MONTH(" + DataAccessHelper.GetColumnInUserTimeZone("ModifiedDate", timeZone) + ") AS varchar(2)) AS Date, " +
                @" CAST(COUNT(FlowStepToId) AS bigint) AS data FROM fennorix.FlowRoleHistory (NOLOCK)
					WHERE TenantProvidedId = '" + TenantId + @"' AND EditAction = " + (byte)EditActions.RoleResponse +
                @" GROUP BY CAST(YEAR(" + DataAccessHelper.GetColumnInUserTimeZone("ModifiedDate", timeZone) + ") AS varchar(4))" +
                @" + '-' + CAST(MONTH(" + DataAccessHelper.GetColumnInUserTimeZone("ModifiedDate", timeZone) + ") AS varchar(2)) ";
        }

        /// <summary>
        /// Counts the tenant's flows per month of their created column, converted to the user's
        /// time zone.
        /// </summary>
        protected override string GetStartedFlowsHistory(string timeZone)
        {
            return @"SELECT 
				   CAST(YEAR(" + DataAccessHelper.GetColumnInUserTimeZone("created", timeZone) + ") AS varchar(4))" +
            @" + '-' + CAST(MONTH(" + DataAccessHelper.GetColumnInUserTimeZone("created", timeZone) + ") AS varchar(2)) AS Date, " +
            @" CAST(COUNT(FlowProvidedId) AS bigint) AS data FROM fennorix.flows (NOLOCK)
					WHERE TenantProvidedId = '" + TenantId + @"'
					GROUP BY CAST(YEAR(" + DataAccessHelper.GetColumnInUserTimeZone("created", timeZone) + ") AS varchar(4))" +
            @" + '-' + CAST(MONTH(" + DataAccessHelper.GetColumnInUserTimeZone("created", timeZone) + ") AS varchar(2)) ";
        }
    }
}
