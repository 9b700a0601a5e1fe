/*
 * Adds guest token handling to the task document data request. UnpackToken decodes Token into
 * tenant, flow, step, target step and e-mail. GetTokenContent builds token content from those same
 * fields. RequestedItemId returns FlowId, so it shows the token's flow only after UnpackToken has
 * run.
 */
using Fennorix.BusinessLayer.Messages.Interfaces;
using Fennorix.Common.Security;
using Qframework.Common.Security;
using System;

namespace Fennorix.BusinessLayer.Messages.Flows
{
    public class GuestDocumentDataRequest : TaskDocumentDataRequest, IGuestRequest, IWithToken, IGuestTaskRequest
    {
        public Guid RequestedItemId => FlowId;

        public Guid TenantId { get; set; }
        public string Token { get; set; }
        public string Email { get; set; }

        public void UnpackToken()
        {
            GuestToken packed = new GuestToken(Token);
            // An invalid token returns at once and keeps whatever values the fields already had.
            if (!packed.IsValid())
            {
                return;
            }

            TenantId = packed.TenantId;
            // FlowId comes from DocumentDataRequest and the two step ids from
            // TaskDocumentDataRequest, so unpacking overwrites inherited values.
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
