using System;
using Fennorix.Common.Security;
using Qframework.Common.Security;

namespace Fennorix.BusinessLayer.Messages.Security.Tokens
{
    /// <summary>
    /// The content of a guest task token: the guest's e-mail, the tenant and the task. ToToken
    /// issues the signed guest token; a token is valid for this content when it is a valid guest
    /// token for the same e-mail, tenant and task.
    /// </summary>
    public class GuestTaskTokenContent : ITokenContent
    {
        public GuestTaskTokenContent(string email, Guid tenantId, Guid flowId, Guid flowStepId, Guid flowStepToId)
        {
            Email = email;
            TenantId = tenantId;
            FlowId = flowId;
            FlowStepId = flowStepId;
            FlowStepToId = flowStepToId;
        }

        public string Email { get; }
        public Guid TenantId { get; }
        public Guid FlowId { get; }
        public Guid FlowStepId { get; }
        public Guid FlowStepToId { get; }

        public string ToToken()
        {
            return new GuestToken
            {
                Email = Email,
                TenantId = TenantId,
                FlowId = FlowId,
                FlowStepId = FlowStepId,
                FlowStepToId = FlowStepToId
            }.GetJwt();
        }

        public bool IsTokenValid(string token)
        {
            if (string.IsNullOrEmpty(token))
                return false;

            GuestToken guestToken;
            try
            {
                guestToken = new GuestToken(token);
            }
            catch (InvalidTokenException)
            {
                return false;
            }
            catch (MalformedTokenException)
            {
                return false;
            }
            catch (ExpiredTokenException)
            {
                return false;
            }

            return guestToken.IsValid() &&
                string.Equals(guestToken.Email, Email, StringComparison.OrdinalIgnoreCase) &&
                guestToken.TenantId == TenantId &&
                guestToken.FlowId == FlowId &&
                guestToken.FlowStepId == FlowStepId &&
                guestToken.FlowStepToId == FlowStepToId;
        }
    }
}
