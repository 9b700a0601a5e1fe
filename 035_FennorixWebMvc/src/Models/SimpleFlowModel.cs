using System;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// What the back end answers when a flow starts: its ids and the message for its starter.
    /// </summary>
    public class SimpleFlowModel
    {
        public Guid FlowId { get; set; }
        public long FlowCorrelativeId { get; set; }
        public Guid VersionId { get; set; }
        public string ConfirmationMessageToUser { get; set; }
    }
}
