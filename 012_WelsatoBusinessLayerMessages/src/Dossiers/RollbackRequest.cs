using System;
using System.Collections.Generic;
using Qframework.BackEnd.Messages;

namespace Welsato.BusinessLayer.Messages.Dossiers
{
    /// <summary>
    /// Undoes the dossier path a flow step sent, for the user who steps the flow back.
    /// </summary>
    [Serializable]
    public class RollbackRequest : BaseRequestWithSession
    {
        public RollbackRequest()
        {
        }

        public RollbackRequest(Guid flowId, Guid flowStepId, Guid userId, string ipAddress, string macAddress)
        {
            FlowId = flowId;
            FlowStepId = flowStepId;
            UserId = userId;
            IPAddress = ipAddress;
            MacAddress = macAddress;
        }

        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid UserId { get; set; }

        public string IPAddress { get; set; }

        public string MacAddress { get; set; }
    }
}
