using System;
using Fennorix.DataLayer.Lists;
using Fennorix.DataLayer.Oracle.Templates;
using Fennorix.DataLayer.Statistics;
using Fennorix.DataLayer.Templates.CustomDashboardDataAdapters;
using Fennorix.DataLayer.Templates.PackageLinkDataAdapters;
using Fennorix.DataLayer.Templates.TemplateChartDataAdapters;
using Fennorix.DataLayer.Templates.TemplateKpiDataAdapters;
using Fennorix.DataLayer.Templates.TemplateTrayViewDataAdapters;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapters of the lists area: views, charts, KPIs, dashboards, links, lists and
    /// statistics.
    /// </summary>
    public partial class DataAdapterFactory
    {
        public TemplateViewDataAdapter GetTemplateViewDataAdapter(Guid tenantId)
        {
            return new TemplateViewDataAdapter { TenantId = tenantId };
        }

        /// <summary>
        /// The PostgreSql variant is returned whatever the provider is.
        /// </summary>
        public TemplateTrayViewDataAdapterPostgreSql GetTemplateTrayViewDataAdapter(Guid tenantId)
        {
            return new TemplateTrayViewDataAdapterPostgreSql { TenantId = tenantId };
        }

        public TemplateChartDataAdapter GetTemplateChartDataAdapter(Guid tenantId)
        {
            return new TemplateChartDataAdapter { TenantId = tenantId };
        }

        public TemplateKpiDataAdapter GetTemplateKpiDataAdapter(Guid tenantId)
        {
            return new TemplateKpiDataAdapter { TenantId = tenantId };
        }

        public TemplateCustomDashboardDataAdapter GetTemplateCustomDashboardDataAdapter(Guid tenantId)
        {
            // Oracle gets its own subclass. TenantId is set after the choice so either type
            // receives it.
            TemplateCustomDashboardDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle
                ? new TemplateCustomDashboardDataAdapterOra() : new TemplateCustomDashboardDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public PackageLinkDataAdapter GetPackageLinkDataAdapter(Guid tenantId)
        {
            return new PackageLinkDataAdapter { TenantId = tenantId };
        }

        public PackageListDataAdapter GetPackageListDataAdapter(Guid tenantId)
        {
            return new PackageListDataAdapter { TenantId = tenantId };
        }

        public ChartDataAdapter GetChartDataAdapter(Guid tenantId)
        {
            return new ChartDataAdapter { TenantId = tenantId };
        }

        public StatisticsDataAdapter GetStatisticsDataAdapter(Guid tenantId)
        {
            // SqlServer is checked before Oracle. Any other provider gets the base
            // StatisticsDataAdapter.
            StatisticsDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.SqlServer ? new StatisticsDataAdapter2005()
                : DataAccessHelper.ProviderType == DataProvider.Oracle ? new StatisticsDataAdapterOra() : new StatisticsDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }
    }
}
