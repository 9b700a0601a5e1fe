using System;
using Fennorix.DataLayer.Configuration.SenderDataAdapters;
using Fennorix.DataLayer.Engine;
using Fennorix.DataLayer.Engine.EngineNotificationDataAdapters;
using Fennorix.DataLayer.Flows.FlowDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepDataAdapters;
using Fennorix.DataLayer.Flows.FlowThreadDataAdapters;
using Fennorix.DataLayer.Templates.TemplateVersionDataAdapters;
using Fennorix.DataLayer.Flows.FlowAttachmentDataAdapters;
using Fennorix.DataLayer.Flows.FlowRoleDataAdapters;
using Fennorix.DataLayer.Flows.FlowStageDataAdapters;
using Fennorix.DataLayer.Flows.FlowStepToDataAdapters;
using Fennorix.DataLayer.Flows.FlowDataDataAdapters;
using Fennorix.DataLayer.Flows.FlowStageToDataAdapters;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer
{
    /// <summary>
    /// The adapters of the flows and engine area.
    /// </summary>
    public partial class DataAdapterFactory
    {
        public FlowDataAdapter GetFlowDataAdapter(Guid tenantId)
        {
            return new FlowDataAdapter { TenantId = tenantId };
        }

        public FlowCommentDataAdapter GetFlowCommentDataAdapter(Guid tenantId)
        {
            return new FlowCommentDataAdapter { TenantId = tenantId };
        }

        /// <summary>
        /// This adapter is built without a tenant.
        /// </summary>
        public IEngineNotificationDataAdapter GetEngineNotificationDataAdapter()
        {
            return new EngineNotificationDataAdapter();
        }

        public BotJobDataAdapter GetBotJobDataAdapter(Guid tenantId)
        {
            return new BotJobDataAdapter { TenantId = tenantId };
        }

        public FlowStepDataAdapter GetFlowStepDataAdapter(Guid tenantId)
        {
            return new FlowStepDataAdapter { TenantId = tenantId };
        }

        public FlowThreadDataAdapter GetFlowThreadDataAdapter(Guid tenantId)
        {
            // Oracle gets its own subclass. TenantId is set after the choice so both types receive
            // it.
            FlowThreadDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new FlowThreadDataAdapterOra() : new FlowThreadDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        /// <summary>
        /// tenantId is nullable and passed on as given, null included.
        /// </summary>
        public EngineDataAdapter GetEngineDataAdapter(Guid? tenantId)
        {
            EngineDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new EngineDataAdapterOra() : new EngineDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public TemplateRunTimeDataAdapter GetTemplateRunTimeDataAdapter(Guid tenantId)
        {
            return new TemplateRunTimeDataAdapter { TenantId = tenantId };
        }

        public FlowRoleDataAdapter GetFlowRoleDataAdapter(Guid tenantId)
        {
            // Checks run Oracle first, then SqlServer. Every other provider gets the base adapter.
            FlowRoleDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new FlowRoleDataAdapterOra()
                : DataAccessHelper.ProviderType == DataProvider.SqlServer ? new FlowRoleDataAdapterSql2005() : new FlowRoleDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public FlowStepToDataAdapter GetFlowStepToDataAdapter(Guid tenantId)
        {
            FlowStepToDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.Oracle ? new FlowStepToDataAdapterOra() : new FlowStepToDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public FlowAttachmentDataAdapter GetFlowAttachmentDataAdapter(Guid tenantId)
        {
            // Here the tenant goes through the constructor, not the TenantId property.
            return DataAccessHelper.ProviderType == DataProvider.Oracle ? new FlowAttachmentDataAdapterOra(tenantId) : new FlowAttachmentDataAdapter(tenantId);
        }

        public FlowStageDataAdapter GetFlowStageDataAdapter(Guid tenantId)
        {
            return new FlowStageDataAdapter { TenantId = tenantId };
        }

        /// <summary>
        /// TenantId is left unset, so the caller must assign it before using the methods scoped by
        /// it. Methods taking a tenantId argument work without it.
        /// </summary>
        public NotificationSenderDataAdapter GetNotificationSenderDataAdapter()
        {
            return new NotificationSenderDataAdapter();
        }

        public FlowDataDataAdapter GetFlowDataDataAdapter(Guid tenantId)
        {
            // Only SqlServer gets a variant. Oracle uses the base adapter.
            FlowDataDataAdapter adapter = DataAccessHelper.ProviderType == DataProvider.SqlServer ? new FlowDataDataAdapterSql2005() : new FlowDataDataAdapter();
            adapter.TenantId = tenantId;
            return adapter;
        }

        public FlowStageToDataAdapter GetFlowStageToDataAdapter(Guid tenantId)
        {
            return new FlowStageToDataAdapter { TenantId = tenantId };
        }
    }
}
