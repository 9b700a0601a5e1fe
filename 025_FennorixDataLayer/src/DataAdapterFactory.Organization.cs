using System;
using Fennorix.DataLayer.Configuration.SecurityMemberExtendedPropertyDataAdapters;
using Fennorix.DataLayer.Configuration.SenderConfigurationDataAdapters;
using Fennorix.DataLayer.Configuration.SystemParameterDataAdapters;
using Fennorix.DataLayer.Licenses;
using Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter;
using Fennorix.DataLayer.Licenses.GuestExecutionPointsBalanceDataAdapter;
using Fennorix.DataLayer.Licenses.LicenseUsageHistorySumUpDataAdapter;
using Fennorix.DataLayer.Organization;
using Fennorix.DataLayer.Organization.CalendarDataAdapters;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Fennorix.DataLayer.Organization.NotificationSubscriptionDataAdapters;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Fennorix.DataLayer.Provider.PersonalizationDataAdapters;
using Fennorix.DataLayer.Provider.ProfileDataAdapters;
using Fennorix.DataLayer.Security;
using Fennorix.DataLayer.Security.SecurityMemberDataAdapters;
using Fennorix.DataLayer.Security.SecurityProviderDataAdapters;
using Fennorix.DataLayer.Security.SecurityRoleDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The organization area's adapters: the organization tree, groups, calendars, security roles
    /// and providers, profile and personalization data.
    /// </summary>
    public partial class DataAdapterFactory
    {
        /// <summary>
        /// Each getter builds a new adapter, so adapters for different tenants never share a
        /// TenantId.
        /// </summary>
        public OrganizationNodeDataAdapter GetOrganizationNodeDataAdapter(Guid tenantId)
        {
            return new OrganizationNodeDataAdapter { TenantId = tenantId };
        }

        public GroupDataAdapter GetGroupDataAdapter(Guid tenantId)
        {
            return new GroupDataAdapter { TenantId = tenantId };
        }

        public SecurityRoleDataAdapter GetSecurityRoleDataAdapter(Guid tenantId)
        {
            // Every provider other than Oracle, SqlServer included, gets the PostgreSql variant.
            SecurityRoleDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new SecurityRoleDataAdapterOra() : new SecurityRoleDataAdapterPostgreSql();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public CalendarDataAdapter GetCalendarDataAdapter(Guid tenantId)
        {
            return new CalendarDataAdapter { TenantId = tenantId };
        }

        public SecurityProviderDataAdapter GetSecurityProviderDataAdapter(Guid tenantId)
        {
            // Oracle gets its own subclass. TenantId is set after the choice so either type
            // receives it.
            SecurityProviderDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new SecurityProviderDataAdapterOra() : new SecurityProviderDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        /// <summary>
        /// The caller sees only the interface, so the concrete adapter can change without touching
        /// callers.
        /// </summary>
        public IProfileDataAdapter GetProfileDataAdapter(Guid tenantId)
        {
            return new ProfileDataAdapter { TenantId = tenantId };
        }

        public IPersonalizationDataAdapter GetPersonalizationDataAdapter(Guid tenantId)
        {
            return new PersonalizationDataAdapter { TenantId = tenantId };
        }

        public LicenseUsageHistorySumUpDataAdapter GetLicenseUsageHistorySumUpDataAdapter(Guid tenantId)
        {
            return new LicenseUsageHistorySumUpDataAdapter { TenantId = tenantId };
        }

        public SecurityMemberReferencesDataAdapter GetSecurityMemberReferencesDataAdapter(Guid tenantId)
        {
            return new SecurityMemberReferencesDataAdapter { TenantId = tenantId };
        }

        /// <summary>
        /// This adapter is built without a tenant.
        /// </summary>
        public IRegisteredServiceDataAdapter GetRegisteredServiceDataAdapter()
        {
            return new RegisteredServiceDataAdapter();
        }

        public IGuestLicenseUsageDataAdapter GetGuestLicenseUsageDataAdapter(Guid tenantId)
        {
            return new GuestLicenseUsageDataAdapter { TenantId = tenantId };
        }

        public IAITemplateGenerationUsageDataAdapter GetAITemplateGenerationUsageDataAdapter(Guid tenantId)
        {
            return new AITemplateGenerationUsageDataAdapter { TenantId = tenantId };
        }

        public SecurityMemberExtendedPropertyDataAdapter GetSecurityMemberExtendedPropertyDataAdapter(Guid tenantId)
        {
            return new SecurityMemberExtendedPropertyDataAdapter { TenantId = tenantId };
        }

        public SenderConfigurationDataAdapter GetSenderConfigurationDataAdapter(Guid tenantId)
        {
            // Every query of this adapter is limited to the tenant given here.
            return new SenderConfigurationDataAdapter { TenantId = tenantId };
        }

        public NotificationSubscriptionDataAdapter GetNotificationSubscriptionDataAdapter(Guid tenantId)
        {
            return new NotificationSubscriptionDataAdapter { TenantId = tenantId };
        }

        public SystemParameterDataAdapter GetSystemParameterDataAdapter(Guid tenantId)
        {
            // The tenant given here also sees the common parameters, those stored without a
            // tenant.
            return new SystemParameterDataAdapter { TenantId = tenantId };
        }

        public SecurityMemberDataAdapter GetSecurityMemberDataAdapter(Guid tenantId)
        {
            return new SecurityMemberDataAdapter { TenantId = tenantId };
        }

        public LicenseUsageDataAdapter GetLicenseUsageDataAdapter(Guid tenantId)
        {
            // Oracle gets its own subclass, and every other provider gets the base adapter.
            LicenseUsageDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new LicenseUsageDataAdapterOra() : new LicenseUsageDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public LicenseDataAdapter GetLicenseDataAdapter(Guid tenantId)
        {
            // Oracle gets its own subclass, and every other provider gets the base adapter.
            LicenseDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new LicenseDataAdapterOra() : new LicenseDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }
    }
}
