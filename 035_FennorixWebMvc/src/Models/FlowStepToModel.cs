using System;
using Qframework.Web.Mvc.Models;

namespace Fennorix.Web.Mvc.Models
{
    /// <summary>
    /// An addressee of a flow step (a task): the user or work queue, the times it was sent,
    /// delivered, read and responded, the response and the progress.
    /// </summary>
    public class FlowStepToModel
    {
        public Guid Id { get; set; }
        public SimpleUserModel User { get; set; }
        public SimpleSecurityMemberModel WorkQueue { get; set; }
        public DateTime? Dispatched { get; set; }
        public DateTime? Delivered { get; set; }
        public DateTime? DeliveredPushNotification { get; set; }
        public DateTime? Read { get; set; }
        public SimpleUserModel ReadBy { get; set; }
        public DateTime? Responded { get; set; }
        public SimpleUserModel RespondedBy { get; set; }
        public string ResponseKey { get; set; }
        public byte Progress { get; set; }
        public bool IsExternal { get; set; }
        public bool? ValidSignature { get; set; }
    }
}
