/*
 * Guest form of a task response: it adds token, e-mail and tenant to the base request. It maps
 * these into a guest legacy message and into token content built from the e-mail, tenant, flow and
 * both step ids.
 */
using Fennorix.BusinessLayer.Messages.Flows;
using Fennorix.BusinessLayer.Messages.Interfaces;
using Qframework.Common.Security;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Fennorix.BusinessLayer.Messages.Qform.Tasks
{
    public class RespondTaskAsGuestRequest : RespondTaskRequest, IWithToken, IFlowRequest, IGuestPackageRequest, IGuestRequest, IGuestTaskRequest, ITaskRequest
    {
        public string Token { get; set; }

        public string Email { get; set; }

        public Guid TenantId { get; set; }

        /// <summary>
        /// A guest request refers to the flow, so this always returns FlowId.
        /// </summary>
        public Guid RequestedItemId => this.FlowId;

        /// <summary>
        /// Builds a GuestTaskMessage in place of the base TaskMessage. A null Attachments list
        /// becomes an empty list. DataIdsWithValues and Roles are not copied.
        /// </summary>
        public override TaskMessage ToLegacyRequest()
        {
            return new GuestTaskMessage
            {
                FlowId = this.FlowId,
                Attachments = this.Attachments?.Select(e => (Qframework.BusinessLayer.Messages.Interaction.AttachmentMessageBase)e).ToList() ?? new List<Qframework.BusinessLayer.Messages.Interaction.AttachmentMessageBase>(),
                FlowComment = this.Comment,
                FlowStepId = this.FlowStepId,
                FlowStepToId = this.FlowStepToId,
                ResponseKey = this.ResponseKey,
                TenantId = this.TenantId,
                Token = this.Token,
                Email = this.Email
            };
        }

        public void UnpackToken()
        { }

        /// <summary>
        /// The token content is the guest's e-mail, tenant and task, as for the other guest task
        /// messages.
        /// </summary>
        public ITokenContent GetTokenContent()
        {
            return new Fennorix.BusinessLayer.Messages.Security.Tokens.GuestTaskTokenContent(Email, TenantId, FlowId, FlowStepId, FlowStepToId);
        }
    }
}
