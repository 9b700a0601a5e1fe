using System;
using System.Collections.Generic;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    /// <summary>
    /// The template version a guest starts a flow of, with the guest's mail address.
    /// </summary>
    [Serializable]
    public class NewGuestFlowRequest : NewFlowRequest
    {
        public Guid TenantId { get; set; }

        public string Email { get; set; }
    }
}
