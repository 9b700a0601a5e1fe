using System;
using Fennorix.DataLayer.Flows.FlowStageToDataAdapters;
using Fennorix.DataLayer.Templates.BotDataAdapters;
using Fennorix.DataLayer.Templates.CustomFormDataAdapters;
using Fennorix.DataLayer.Templates.DataDomainDataAdapters;
using Fennorix.DataLayer.Templates.LinkCodeMappingDataAdapters;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataDataAdapters;
using Fennorix.DataLayer.Templates.TemplateEventDataAdapters;
using Fennorix.DataLayer.Templates.TemplateParameterDataAdapters;
using Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters;
using Fennorix.DataLayer.Templates.TemplatePatternDataAdapters;
using Fennorix.DataLayer.Templates.TemplateRoleDataAdapters;
using Fennorix.DataLayer.Templates.TemplateStepClassAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Fennorix.DataLayer.Templates.TemplateWorkletDataAdapters;
using Fennorix.DataLayer.Templates.ValidationDataAdapters;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapters of the packages area: the package tree, templates, versions and their items.
    /// </summary>
    public partial class DataAdapterFactory
    {
        /// <summary>
        /// Each Get method builds a new adapter on every call, so adapters are never shared and
        /// each one carries the tenant it was given.
        /// </summary>
        public PackageDataAdapter GetPackageDataAdapter(Guid tenantId)
        {
            return new PackageDataAdapter { TenantId = tenantId };
        }

        public TemplateDataAdapter GetTemplateDataAdapter(Guid tenantId)
        {
            return new TemplateDataAdapter { TenantId = tenantId };
        }

        public TemplateVersionDataAdapter GetTemplateVersionDataAdapter(Guid tenantId)
        {
            // The provider is read on every call. The Sql2005 subclass is used only while
            // DataAccessHelper.ProviderType is SqlServer, and every other provider gets the base
            // adapter.
            TemplateVersionDataAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.SqlServer ? new TemplateVersionDataAdapterSql2005() : new TemplateVersionDataAdapter();
            // TenantId is set after the choice so that whichever class was built receives it.
            adapter.TenantId = tenantId;
            return adapter;
        }

        public TemplateDataDataAdapter GetTemplateDataDataAdapter(Guid tenantId)
        {
            return new TemplateDataDataAdapter { TenantId = tenantId };
        }

        public DataDomainDataAdapter GetDataDomainDataAdapter(Guid tenantId)
        {
            // Here the subclass goes with Oracle instead: Oracle gets the Ora subclass, and every
            // other provider gets the base adapter.
            DataDomainDataAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.Oracle ? new DataDomainDataAdapterOra() : new DataDomainDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public TemplateRoleDataAdapter GetTemplateRoleDataAdapter(Guid tenantId)
        {
            return new TemplateRoleDataAdapter { TenantId = tenantId };
        }

        public TemplateStepClassAdapter GetTemplateStepClassAdapter(Guid tenantId)
        {
            // As with template versions, only SqlServer gets the Sql2005 subclass.
            TemplateStepClassAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.SqlServer ? new TemplateStepClassAdapterSql2005() : new TemplateStepClassAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        /// <summary>
        /// This adapter is returned without a tenant, unlike the adapters around it.
        /// </summary>
        public ITemplatePatternDataAdapter GetTemplatePatternDataAdapter()
        {
            return new TemplatePatternDataAdapter();
        }

        /// <summary>
        /// This method returns TemplateEventDataAdapter despite its name.
        /// </summary>
        public TemplateEventDataAdapter GetTemplateEventHandlerDataAdapter(Guid tenantId)
        {
            return new TemplateEventDataAdapter { TenantId = tenantId };
        }

        public TemplateIntegrationDataAdapter GetTemplateIntegrationDataAdapter(Guid tenantId)
        {
            // As with data domains, bots and custom forms, only Oracle gets the Ora subclass.
            TemplateIntegrationDataAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.Oracle ? new TemplateIntegrationDataAdapterOra() : new TemplateIntegrationDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public ValidationDataAdapter GetValidationDataAdapter(Guid tenantId)
        {
            return new ValidationDataAdapter { TenantId = tenantId };
        }

        public BotDataAdapter GetBotDataAdapter(Guid tenantId)
        {
            BotDataAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.Oracle ? new BotDataAdapterOra() : new BotDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public TemplateWorkletDataAdapter GetTemplateWorkletDataAdapter(Guid tenantId)
        {
            return new TemplateWorkletDataAdapter { TenantId = tenantId };
        }

        /// <summary>
        /// The shortened links' codes: the given SQL on SQL Server, the PostgreSQL adapter otherwise.
        /// </summary>
        public ILinkCodeMappingDataAdapter GetLinkCodeMappingDataAdapter()
        {
            // Only SqlServer gets LinkCodeMappingDataAdapter, so Oracle falls to the PostgreSQL
            // adapter as well. Neither adapter gets a tenant.
            if (Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.SqlServer)
                return new LinkCodeMappingDataAdapter();
            return new LinkCodeMappingDataAdapterPostgreSql();
        }

        public CustomFormDataAdapter GetCustomFormDataAdapter(Guid tenantId)
        {
            CustomFormDataAdapter adapter = Qframework.Common.DataLayer.DataAccessHelper.ProviderType == Qframework.Common.DataLayer.DataProvider.Oracle ? new CustomFormDataAdapterOra() : new CustomFormDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public TemplateParameterDataAdapter GetTemplateParameterDataAdapter(Guid tenantId)
        {
            return new TemplateParameterDataAdapter { TenantId = tenantId };
        }
    }
}
