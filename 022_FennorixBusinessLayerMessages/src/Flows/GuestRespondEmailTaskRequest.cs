/*
 * Guest reply to an e-mail task: Key and Comment carry the reply, and Token carries the guest's
 * identity. UnpackToken copies tenant, flow, step, target step and e-mail out of a valid token.
 * GetTokenContent and RequestedItemId read those fields. Until UnpackToken runs, they see only
 * values set directly or the default Guid values.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common.Security;
using Qframework.Common.Security;
using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class GuestRespondEmailTaskRequest : IGuestRequest, IWithToken, IGuestTaskRequest
    {
        public Guid RequestedItemId => FlowId;

        public string Token { get; set; }
        public string Key { get; set; }
        public string Comment { get; set; }
        public string Email { get; set; }
        public Guid TenantId { get; set; }
        public Guid FlowId { get; set; }
        public Guid FlowStepId { get; set; }
        public Guid FlowStepToId { get; set; }

        public void UnpackToken()
        {
            GuestToken packed = new GuestToken(Token);
            // An invalid token leaves every field as it was, with no error raised.
            if (!packed.IsValid())
            {
                return;
            }

            TenantId = packed.TenantId;
            FlowId = packed.FlowId;
            FlowStepId = packed.FlowStepId;
            FlowStepToId = packed.FlowStepToId;
            Email = packed.Email;

        }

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
