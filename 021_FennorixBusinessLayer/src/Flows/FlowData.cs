using System;
using System.Collections.Generic;
using Fennorix.BusinessLayer.Templates;
using Qframework.Common;
using Fennorix.BusinessLayer.Templates.Items;

namespace Fennorix.BusinessLayer.Flows
{
    /// <summary>
    /// A data item of a flow, made from a template data item.
    /// </summary>
    public class FlowData
    {
        private List<FlowDataInstance> values = new List<FlowDataInstance>();

        public FlowData()
        {
        }

        /// <summary>
        /// The flow's item made from the template data item.
        /// </summary>
        public FlowData(Flow flow, TemplateData templateData)
        {
            FlowId = flow.Id;
            TemplateData = templateData;
            Name = templateData.Name;
        }

        /// <summary>
        /// The id of the row that stores the item's values, where the store keeps one.
        /// </summary>
        public Guid Id { get; set; }

        public Guid FlowId { get; set; }

        public TemplateData TemplateData { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The id of the template data item the flow data item is made from.
        /// </summary>
        public Guid DataId { get { return TemplateData != null ? TemplateData.Id : Guid.Empty; } }

        public Type DataType { get { return TemplateData != null ? TemplateData.DataType : typeof(string); } }

        public ItemStatus Status { get; set; }

        public List<FlowDataInstance> Values { get { return values; } set { values = value; } }

        /// <summary>
        /// The first value, or null when there is none; setting it keeps one value.
        /// </summary>
        public string Value
        {
            get { return values.Count > 0 ? values[0].Value : null; }
            set
            {
                values.Clear();
                values.Add(new FlowDataInstance(value));
                Status = ItemStatus.Modified;
            }
        }

        public void AddValue(string value)
        {
            values.Add(new FlowDataInstance(value));
            Status = ItemStatus.Modified;
        }
    }
}
