/*
 * Holds a user's answer to a flow task: the flow, the current step, the step moved to, the chosen
 * response key, data values, roles, attachments and a comment. ToLegacyRequest is virtual so the
 * guest subclass can return its own message type.
 */
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Qform.Flow;
using Fennorix.BusinessLayer.Messages.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    [System.Serializable]
    public class RespondTaskRequest : IFlowRequest, ITaskRequest
    {
        public Guid FlowId { get; set; }

        public Guid FlowStepId { get; set; }

        public Guid FlowStepToId { get; set; }

        public string ResponseKey { get; set; }

        public List<KeyValuePair<Guid, string>> DataIdsWithValues { get; set; }

        public List<FlowRoleResponse> Roles { get; set; }

        public List<AttachmentMessage> Attachments { get; set; }

        public string Comment { get; set; }

        /// <summary>
        /// A null Attachments list is replaced by an empty sequence before the cast, so the message
        /// always gets a list.
        /// </summary>
        public virtual TaskMessage ToLegacyRequest()
        {
            return new TaskMessage
            {
                FlowId = this.FlowId,
                Attachments = (this.Attachments ?? Enumerable.Empty<AttachmentMessage>()).Select(e => (Qframework.BusinessLayer.Messages.Interaction.AttachmentMessageBase)e).ToList(),
                FlowComment = this.Comment,
                FlowStepId = this.FlowStepId,
                FlowStepToId = this.FlowStepToId,
                ResponseKey = this.ResponseKey
            };
        }
    }
}
