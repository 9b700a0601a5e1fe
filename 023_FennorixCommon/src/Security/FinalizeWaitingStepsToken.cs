/*
 * Token that carries tenant, flow and template step ids. When issuing, it adds them as claims on
 * top of the base scope and expiry. When parsing, it reads them back, and each id becomes
 * Guid.Empty if its claim is missing or not a valid GUID. The parameterless constructor is for
 * building a token to issue; the string constructor validates and parses.
 */
using Microsoft.IdentityModel.Tokens;

using System;

namespace Fennorix.Common.Security;

public class FinalizeWaitingStepsToken : FennorixToken
{
    public FinalizeWaitingStepsToken()
    {
    }

    public FinalizeWaitingStepsToken(string token) : base(token)
    {
    }

    public Guid TenantId { get; set; }

    public Guid FlowId { get; set; }

    public Guid TemplateStepId { get; set; }

    protected override SecurityTokenDescriptor GetDescriptor()
    {
        var descriptor = base.GetDescriptor();

        // Tenant and flow ids use the FlowToken keys, the same keys GuestToken writes, so both
        // token types store these ids under the same names.
        descriptor.Claims.Add(JwtConstants.FlowToken.TenantId, TenantId);
        descriptor.Claims.Add(JwtConstants.FlowToken.FlowId, FlowId);
        descriptor.Claims.Add(JwtConstants.FinalizeWaitingStepToken.TemplateStepId, TemplateStepId);

        return descriptor;
    }

    protected override void ReadClaims(Microsoft.IdentityModel.JsonWebTokens.JsonWebToken jwt)
    {
        base.ReadClaims(jwt);

        TenantId = jwt.GetGuidOrEmpty(JwtConstants.FlowToken.TenantId);
        FlowId = jwt.GetGuidOrEmpty(JwtConstants.FlowToken.FlowId);
        TemplateStepId = jwt.GetGuidOrEmpty(JwtConstants.FinalizeWaitingStepToken.TemplateStepId);
    }
}
