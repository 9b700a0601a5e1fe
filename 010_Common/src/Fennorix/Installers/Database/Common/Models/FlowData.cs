/*
 * Holds a flow's stored value together with its flow, template data and tenant identifiers.
 */
using System;

namespace Fennorix.Installers.Database.Common.Models {
    public class FlowData {
        public Guid FlowId { get; set; }
        public Guid TemplateDataId { get; set; }
        public Guid TenantId { get; set; }
        public string Value { get; set; }
    }
}
