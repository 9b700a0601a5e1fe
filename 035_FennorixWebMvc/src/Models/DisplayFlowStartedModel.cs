/*
 * Holds, with no logic of its own, the data shown after a flow starts: its ids, confirmation text,
 * an empty-layout flag and the tenant.
 */
using System;

namespace Fennorix.Web.Mvc.Models
{
    public class DisplayFlowStartedModel
    {
        public Guid FlowId { get; set; }
        public long FlowCorrelativeId { get; set; }
        public Guid VersionId { get; set; }
        public string ConfirmationMessage { get; set; }
        public bool UseEmptyLayout { get; set; }
        public Guid TenantId { get; set; }
    }
}
