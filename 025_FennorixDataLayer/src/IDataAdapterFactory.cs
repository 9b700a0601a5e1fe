/*
 * Single source of every data adapter and storage object the data layer hands out, with one getter
 * per adapter kind. Most getters take a tenant id. A few take none, and the two engine getters
 * accept an optional nullable tenant. Callers obtain an adapter here and then pass a
 * DataAccessContext to each of that adapter's methods. The getters themselves take no context.
 */
using System;
using Fennorix.DataLayer.Configuration.SenderConfigurationDataAdapters;
using Fennorix.DataLayer.Configuration.SenderDataAdapters;
using Fennorix.DataLayer.Configuration.SecurityMemberExtendedPropertyDataAdapters;
using Fennorix.DataLayer.Configuration.SystemParameterDataAdapters;
using Fennorix.DataLayer.Engine;
using Fennorix.DataLayer.Engine.EngineNotificationDataAdapters;
using Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters;
using Fennorix.DataLayer.Flows.FlowDataAdapters;
using Fennorix.DataLayer.Flows.FlowDataDataAdapters;
using Fennorix.DataLayer.Flows.FlowRoleDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepActionDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepActionToDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepToDataAdapters;
using Fennorix.DataLayer.Flows.FlowThreadDataAdapters;
using Fennorix.DataLayer.Licenses;
using Fennorix.DataLayer.Licenses.AIProcessGenerationUsageDataAdapter;
using Fennorix.DataLayer.Licenses.GuestExecutionPointsBalanceDataAdapter;
using Fennorix.DataLayer.Licenses.LicenseUsageHistorySumUpDataAdapter;
using Fennorix.DataLayer.Lists;
using Fennorix.DataLayer.Organization.CalendarDataAdapters;
using Fennorix.DataLayer.Organization.GroupDataAdapters;
using Fennorix.DataLayer.Organization.NotificationSubscriptionDataAdapters;
using Fennorix.DataLayer.Organization.OrganizationNodeDataAdapters;
using Fennorix.DataLayer.Organization.UserDataAdapters;
using Fennorix.DataLayer.Provider.PersonalizationDataAdapters;
using Fennorix.DataLayer.Provider.ProfileDataAdapters;
using Fennorix.DataLayer.Security;
using Fennorix.DataLayer.Security.SecurityMemberDataAdapters;
using Fennorix.DataLayer.Security.SecurityProviderDataAdapters;
using Fennorix.DataLayer.Security.SecurityRoleDataAdapters;
using Fennorix.DataLayer.Security.SessionDataAdapters;
using Fennorix.DataLayer.Security.TenantDataAdapter;
using Fennorix.DataLayer.Statistics;
using Fennorix.DataLayer.Storage;
using Fennorix.DataLayer.Templates.AssemblyDataAdapters;
using Fennorix.DataLayer.Templates.BotDataAdapters;
using Fennorix.DataLayer.Templates.BuiltInIntegrationDataAdapters;
using Fennorix.DataLayer.Templates.ConnectionParameterDataAdapters;
using Fennorix.DataLayer.Templates.CustomDashboardDataAdapters;
using Fennorix.DataLayer.Templates.CustomFormDataAdapters;
using Fennorix.DataLayer.Templates.DataDomainDataAdapters;
using Fennorix.DataLayer.Templates.PackageDataAdapters;
using Fennorix.DataLayer.Templates.PackageLinkDataAdapters;
using Fennorix.DataLayer.Templates.TemplateChartDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataAdapters;
using Fennorix.DataLayer.Templates.TemplateDataDataAdapters;
using Fennorix.DataLayer.Templates.TemplateEventDataAdapters;
using Fennorix.DataLayer.Templates.TemplateIntegrationClassAdapters;
using Fennorix.DataLayer.Templates.TemplateIntegrationDataAdapters;
using Fennorix.DataLayer.Templates.TemplateKpiDataAdapters;
using Fennorix.DataLayer.Templates.TemplateParameterDataAdapters;
using Fennorix.DataLayer.Templates.TemplateRoleDataAdapters;
using Fennorix.DataLayer.Templates.TemplateStageDataAdapters;
using Fennorix.DataLayer.Templates.TemplateStepClassAdapters;
using Fennorix.DataLayer.Templates.TemplateStepDataAdapters;
using Fennorix.DataLayer.Templates.TemplateTrayViewDataAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Fennorix.DataLayer.Templates.TemplateViewDataAdapters;
using Fennorix.DataLayer.Templates.TemplateWorkletDataAdapters;
using Fennorix.DataLayer.Templates.TemplateWorkletStepDataAdapters;
using Fennorix.DataLayer.Templates.ValidationDataAdapters;
using Fennorix.DataLayer.Flows.FlowStageDataAdapters;
using Fennorix.DataLayer.Flows.FlowStageToDataAdapters;
using Fennorix.DataLayer.Templates.TemplateStageToDataAdapters;

namespace Fennorix.DataLayer
{
    public interface IDataAdapterFactory
    {
        /// <summary>
        /// Takes no tenant id. So do the template integration and step class getters and the
        /// registered-service, tenant, notification-sender and connection-parameter-type getters:
        /// seven in all.
        /// </summary>
        IAssemblyDataAdapter GetAssemblyDataAdapter();
        ICalendarDataAdapter GetCalendarDataAdapter(Guid tenantId);
        ICustomFormDataAdapter GetCustomFormDataAdapter(Guid tenantId);
        IDataDomainDataAdapter GetDataDomainDataAdapter(Guid tenantId);
        /// <summary>
        /// tenantId is a nullable Guid defaulting to null, so this may be called with no argument.
        /// It returns the concrete EngineDataAdapter class rather than an interface, so callers
        /// depend on that class directly.
        /// </summary>
        EngineDataAdapter GetEngineDataAdapter(Guid? tenantId = null);
        IFlowAttachmentDataAdapter GetFlowAttachmentDataAdapter(Guid tenantId);
        /// <summary>
        /// The returned adapter covers flow creation, steps, threads and the flow log. Flow
        /// comments, data and attachments each come from their own getter, called with the same
        /// tenant id.
        /// </summary>
        IFlowDataAdapter GetFlowDataAdapter(Guid tenantId);
        IFlowDataDataAdapter GetFlowDataDataAdapter(Guid tenantId);
        IFlowRoleDataAdapter GetFlowRoleDataAdapter(Guid tenantId);
        IFlowStepActionDataAdapter GetFlowStepActionDataAdapter(Guid tenantId);
        IFlowStepActionToDataAdapter GetFlowStepActionToDataAdapter(Guid tenantId);
        IFlowStepDataAdapter GetFlowStepDataAdapter(Guid tenantId);
        IFlowStepToDataAdapter GetFlowStepToDataAdapter(Guid tenantId);
        /// <summary>
        /// Returns the concrete FlowThreadDataAdapter class rather than an interface, as do
        /// GetEngineDataAdapter and GetChartDataAdapter. Substituting another implementation would
        /// mean changing the return type here.
        /// </summary>
        FlowThreadDataAdapter GetFlowThreadDataAdapter(Guid tenantId);
        IGroupDataAdapter GetGroupDataAdapter(Guid tenantId);
        IOrganizationNodeDataAdapter GetOrganizationNodeDataAdapter(Guid tenantId);
        IPackageDataAdapter GetPackageDataAdapter(Guid tenantId);
        IPackageLinkDataAdapter GetPackageLinkDataAdapter(Guid tenantId);
        IPackageListDataAdapter GetPackageListDataAdapter(Guid tenantId);
        ISecurityMemberDataAdapter GetSecurityMemberDataAdapter(Guid tenantId);
        ISecurityProviderDataAdapter GetSecurityProviderDataAdapter(Guid tenantId);
        ISecurityRoleDataAdapter GetSecurityRoleDataAdapter(Guid tenantId);
        ISessionDataAdapter GetSessionDataAdapter(Guid tenantId);
        IStatisticsDataAdapter GetStatisticsDataAdapter(Guid tenantId);
        ITemplateDataAdapter GetTemplateDataAdapter(Guid tenantId);
        ITemplateDataDataAdapter GetTemplateDataDataAdapter(Guid tenantId);
        /// <summary>
        /// Named for event handlers but returns ITemplateEventDataAdapter. Look for this getter
        /// when searching for that adapter.
        /// </summary>
        ITemplateEventDataAdapter GetTemplateEventHandlerDataAdapter(Guid tenantId);
        ITemplateIntegrationClassAdapter GetTemplateIntegrationClassAdapter();
        ITemplateIntegrationDataAdapter GetTemplateIntegrationDataAdapter(Guid tenantId);
        ITemplateRoleDataAdapter GetTemplateRoleDataAdapter(Guid tenantId);
        ITemplateStepClassAdapter GetTemplateStepClassAdapter();
        ITemplateStepDataAdapter GetTemplateStepDataAdapter(Guid tenantId);
        ITemplateWorkletStepDataAdapter GetTemplateWorkletStepDataAdapter(Guid tenantId);
        ITemplateVersionDataAdapter GetTemplateVersionDataAdapter(Guid tenantId);
        ITemplateViewDataAdapter GetTemplateViewDataAdapter(Guid tenantId);
        ITemplateChartDataAdapter GetTemplateChartDataAdapter(Guid tenantId);
        ITemplateWorkletDataAdapter GetTemplateWorkletDataAdapter(Guid tenantId);
        IUserDataAdapter GetUserDataAdapter(Guid tenantId);
        IValidationDataAdapter GetValidationDataAdapter(Guid tenantId);
        IBotDataAdapter GetBotDataAdapter(Guid tenantId);
        IPersonalizationDataAdapter GetPersonalizationDataAdapter(Guid tenantId);
        IProfileDataAdapter GetProfileDataAdapter(Guid tenantId);
        /// <summary>
        /// Builds storage from a general StorageConfiguration plus tenant. GetAzureBlobStorage and
        /// GetExternalStorage also return IStorage, so code written against IStorage can take the
        /// result of any of the three.
        /// </summary>
        IStorage GetStorage(StorageConfiguration configuration, Guid tenantId);
        /// <summary>
        /// tenantId is optional and nullable, as in GetEngineDataAdapter. The returned adapter also
        /// offers parameterless DropSentNotifications, ResetTimedOutNotifications and
        /// GetPendingNotifications overloads that need no DataAccessContext.
        /// </summary>
        IEngineNotificationDataAdapter GetEngineNotificationDataAdapter(Guid? tenantId = null);
        ITemplateParameterDataAdapter GetTemplateParameterDataAdapter(Guid tenantId);
        ChartDataAdapter GetChartDataAdapter(Guid tenantId);
        ITemplateKpiDataAdapter GetTemplateKpiDataAdapter(Guid tenantId);
        ITemplateStageDataAdapter GetTemplateStageDataAdapter(Guid tenantId);
        IFlowStageDataAdapter GetFlowStageDataAdapter(Guid tenantId);
        ITemplateStageToDataAdapter GetTemplateStageToDataAdapter(Guid tenantId);
        IFlowStageToDataAdapter GetFlowStageToDataAdapter(Guid tenantId);
        ITemplateTrayViewDataAdapter GetTemplateTrayViewDataAdapter(Guid tenantId);
        ITemplateCustomDashboardDataAdapter GetTemplateCustomDashboardDataAdapter(Guid tenantId);
        /// <summary>
        /// The returned adapter inherits IDataAdapter for SecurityMemberExtendedProperty and adds
        /// reads by member type and key, log entry writes and reads, and log-entry count checks.
        /// </summary>
        ISecurityMemberExtendedPropertyDataAdapter GetSecurityMemberExtendedPropertyDataAdapter(Guid tenantId);
        ILicenseDataAdapter GetLicenseDataAdapter(Guid tenantId);
        /// <summary>
        /// The returned adapter's GetAll has filterByTenant defaulting to true. Tenant filtering is
        /// therefore on unless callers explicitly pass false.
        /// </summary>
        ISystemParameterDataAdapter GetSystemParameterDataAdapter(Guid tenantId);
        IRegisteredServiceDataAdapter GetRegisteredServiceDataAdapter();
        IFlowCommentsDataAdapter GetFlowCommentsDataAdapter(Guid tenantId);
        ITenantDataAdapter GetTenantDataAdapter();
        INotificationSubscriptionDataAdapter GetNotificationSubscriptionDataAdapter(Guid tenantId);
        /// <summary>
        /// Takes no tenant id. Instead, the returned adapter's tenant-specific reads, such as
        /// GetTenantNotificationSenders and GetFirebaseConfiguration, take the tenant id on each
        /// call.
        /// </summary>
        INotificationSenderDataAdapter GetNotificationSenderDataAdapter();
        ILicenseUsageDataAdapter GetLicenseUsageDataAdapter(Guid tenantId);
        /// <summary>
        /// Unlike the sender adapter, this one is obtained per tenant. Both adapters expose
        /// SetEnabled keyed by a notificationSenderId.
        /// </summary>
        ISenderConfigurationDataAdapter GetSenderConfigurationDataAdapter(Guid tenantId);
        ILicenseUsageHistorySumUpDataAdapter GetLicenseUsageHistorySumUpDataAdapter(Guid tenantId);
        /// <summary>
        /// The adapter returned for a tenant both records AI template generations and reports used
        /// credits. Writes and the credit read therefore go through the adapter obtained for that
        /// tenant.
        /// </summary>
        IAITemplateGenerationUsageDataAdapter GetAITemplateGenerationUsageDataAdapter(Guid tenantId);
        IBuiltInIntegrationDataAdapter GetBuiltInIntegrationDataAdapter(Guid tenantId);
        IConnectionParameterTypeDataAdapter GetConnectionParameterTypeDataAdapter();
        /// <summary>
        /// Takes the specific AzureBlobStorageConfiguration rather than the general
        /// StorageConfiguration used by GetStorage and GetExternalStorage.
        /// </summary>
        IStorage GetAzureBlobStorage(AzureBlobStorageConfiguration configuration, Guid tenantId);
        IStorage GetExternalStorage(StorageConfiguration configuration, Guid tenantId);
        IGuestLicenseUsageDataAdapter GetGuestLicenseUsageDataAdapter(Guid tenantId);
    }
}
