/*
 * Token for a guest acting on a flow step. It carries email, tenant, flow and step ids plus an
 * optional two-factor claim. The two-factor state decides both the lifetime (MaxDuration) and
 * whether IsValid passes. Claims are written in GetDescriptor and read back in ReadClaims with the
 * same keys. A missing two-factor claim round-trips as null.
 */
using Microsoft.IdentityModel.Tokens;

using System;

namespace Fennorix.Common.Security;

public class GuestToken : FennorixToken
{
    public GuestToken()
    {
    }

    public GuestToken(string token) : base(token)
    {
    }

    public string Email { get; set; } = null!;

    public Guid TenantId { get; set; }

    public Guid FlowId { get; set; }

    public Guid FlowStepId { get; set; }

    public Guid FlowStepToId { get; set; }

    public TwoFactorAuthenticationClaim TwoFactorAuthentication { get; set; }

    /// <summary>
    /// Example: no claim or a not-requested claim gives 365 days; completed gives 1 day; code sent
    /// gives 15 minutes.
    /// </summary>
    public override TimeSpan MaxDuration
    {
        get
        {
            if (TwoFactorAuthentication == null || TwoFactorAuthentication.NotYetRequested)
                return TimeSpan.FromDays(365);

            if (TwoFactorAuthentication.Completed)
                return TimeSpan.FromDays(1);

            return TimeSpan.FromMinutes(15);
        }
    }

    /// <summary>
    /// True for both not-requested and code-sent claims; a null claim means no two-factor step
    /// applies.
    /// </summary>
    public bool Is2FARequired() =>
        TwoFactorAuthentication is not null && !TwoFactorAuthentication.Completed;

    public bool IsValidForScope(string scope) =>
        Scope == scope && IsValid();

    /// <summary>
    /// IsValid requires all four ids to be non-empty and the email to be non-empty. If a two-factor
    /// claim is present, it must also be Completed, so a not-requested claim fails here even though
    /// it gets the 365-day lifetime.
    /// </summary>
    public bool IsValid() =>
        IsContentValid() && IsSecurityValid();

    private bool IsContentValid() =>
        TenantId != Guid.Empty &&
        FlowId != Guid.Empty &&
        FlowStepId != Guid.Empty &&
        FlowStepToId != Guid.Empty &&
        !String.IsNullOrEmpty(Email);

    private bool IsSecurityValid() =>
        TwoFactorAuthentication is not null ? TwoFactorAuthentication.Completed : true;

    protected override SecurityTokenDescriptor GetDescriptor()
    {
        var descriptor = base.GetDescriptor();

        descriptor.Claims.Add(JwtConstants.FlowToken.TenantId, TenantId);
        descriptor.Claims.Add(JwtConstants.FlowToken.FlowId, FlowId);
        descriptor.Claims.Add(JwtConstants.GuestToken.FlowStepId, FlowStepId);
        descriptor.Claims.Add(JwtConstants.GuestToken.FlowStepToId, FlowStepToId);
        descriptor.Claims.Add(JwtConstants.GuestToken.Email, Email);

        // Omitting the claim when it is null makes ReadClaims get null back, which Deserialize
        // turns into a null claim again.
        if (TwoFactorAuthentication != null)
            descriptor.Claims.Add(JwtConstants.GuestToken.TwoFactorAuthentication, TwoFactorAuthentication.Serialize());

        return descriptor;
    }

    protected override void ReadClaims(Microsoft.IdentityModel.JsonWebTokens.JsonWebToken jwt)
    {
        base.ReadClaims(jwt);

        Email = jwt.GetValueOrDefault<string>(JwtConstants.GuestToken.Email);
        TenantId = jwt.GetGuidOrEmpty(JwtConstants.FlowToken.TenantId);
        FlowId = jwt.GetGuidOrEmpty(JwtConstants.FlowToken.FlowId);
        FlowStepId = jwt.GetGuidOrEmpty(JwtConstants.GuestToken.FlowStepId);
        FlowStepToId = jwt.GetGuidOrEmpty(JwtConstants.GuestToken.FlowStepToId);
        // A missing claim reads as null and yields a null claim. An unknown or badly formed value
        // throws MalformedTokenException from the constructor.
        TwoFactorAuthentication = TwoFactorAuthenticationClaim.Deserialize(jwt.GetValueOrDefault<string>(JwtConstants.GuestToken.TwoFactorAuthentication));
    }
}
