using System;
using System.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Qframework.Common;
using Qframework.Common.DataLayer;

namespace Fennorix.DataLayer.Flows.FlowDataDataAdapters
{
    /// <summary>
    /// A flow's data values (table flow_data, through the flow adapter that keeps them). The flow's
    /// TemplateVersion must hold its data items.
    /// </summary>
    public class FlowDataDataAdapter : IFlowDataDataAdapter
    {
        public Guid TenantId { get; set; }

        public virtual void FillData(Flow flow, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).FillFlowData(flow, context);
        }

        public virtual void FillData(Flow flow, Guid[] dataIds, DataAccessContext context)
        {
            FillData(flow, context);
            flow.Data.RemoveAll(d => !dataIds.Contains(d.DataId));
        }

        public virtual void UpdateData(Flow flow, FlowStep currentStep, FlowStepTo currentStepTo, User user, EditActions editAction, DataAccessContext context)
        {
            DataAdapterFactory.Instance.GetFlowDataAdapter(TenantId).SaveFlowData(flow, context);
        }

        public virtual void UpdateData(Flow flow, FlowStep currentStep, User user, EditActions editAction, DataAccessContext context)
        {
            UpdateData(flow, currentStep, null, user, editAction, context);
        }

        public virtual void UpdateData(Flow flow, User user, EditActions editAction, DataAccessContext context)
        {
            UpdateData(flow, null, null, user, editAction, context);
        }

        // The values' history is not stored.
        public virtual void FillDataHistory(FlowData data, DataAccessContext context) { throw new NotSupportedException(); }

        public virtual void FillDataWhen(Flow flow, DateTime dateTime, DataAccessContext context) { throw new NotSupportedException(); }
    }
}
