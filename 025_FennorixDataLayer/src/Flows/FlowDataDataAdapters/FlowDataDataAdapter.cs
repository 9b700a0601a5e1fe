using System;
using System.Data;
using System.Linq;
using System.Xml.Linq;
using Fennorix.BusinessLayer.Flows;
using Fennorix.BusinessLayer.Organization;
using Fennorix.BusinessLayer.Templates.Items;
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

        /// <summary>
        /// A flow data row (Id, TemplateDataId, TavXml, the values' XML) as the flow's item: its template data
        /// item from the flow's version when it holds it, else read.
        /// </summary>
        protected static FlowData ReadFlowData(Flow flow, IDataRecord reader, Guid tenantId, DataAccessContext context)
        {
            var templateDataId = (Guid)reader["TemplateDataId"];
            TemplateData templateData = flow.TemplateVersion == null ? null : flow.TemplateVersion.Data.FirstOrDefault(d => d.Id == templateDataId);
            if (templateData == null)
            {
                templateData = new TemplateData(templateDataId);
                DataAdapterFactory.Instance.GetTemplateDataDataAdapter(tenantId).Fill(templateData, context);
            }
            var data = new FlowData(flow, templateData) { Id = (Guid)reader["Id"], Status = ItemStatus.None };
            if (reader["TavXml"] is string xml)
                data.Values.AddRange(XElement.Parse(xml).Elements("t").Select(t => new FlowDataInstance(t.Attribute("null") != null ? null : t.Value)));
            return data;
        }

        /// <summary>
        /// The values of the flow's item as XML: a t element for each value, in their order.
        /// </summary>
        protected static string CreateValuesXml(FlowData flowData)
        {
            return new XElement("v", flowData.Values.Select(v => v.Value == null ? new XElement("t", new XAttribute("null", true)) : new XElement("t", v.Value))).ToString(SaveOptions.DisableFormatting);
        }
    }
}
