using System;
using System.Collections.Generic;

namespace Fennorix.Web.Services.Messages
{
    /// <summary>
    /// A task handed over to the addressees named, with its subject (the step's when empty).
    /// </summary>
    [Serializable]
    public class DelegationRequest
    {
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }
        public List<Guid> Addressees { get; set; }
        public string Subject { get; set; }
        public bool DelegateRoles { get; set; }
    }
}
